/*
 * Each frame, rotates every entity that has both TestECS and Transform about its local up axis at
 * speed degrees per second.
 */
using Unity.Entities;
using UnityEngine;

public class TestECS : MonoBehaviour
{
    public float speed=20;
}

public class TestECSSystem : ComponentSystem
{
    protected override void OnUpdate()
    {
        foreach (var entity in GetEntities<testC>())
        {
            entity.t.Rotate(Vector3.up * entity.c.speed * Time.deltaTime); 
        }
    }

    /// <summary>
    /// The fields choose which entities GetEntities returns.
    /// </summary>
    struct testC
    {
        public TestECS c;
        public Transform t;
    }
}
