/*
 * Marker attribute; its constructor accepts a Type and stores nothing.
 */
using System;
using UnityEngine;
namespace GallaTec
{
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }
}
