/// <summary>
/// Started by InitGame; nothing in the game reads more of them.
/// </summary>
public class GravityManager
{
    public static void Init()
    {
    }
}

public class IconManager
{
    public static void Init()
    {
    }
}

public class WebViewManager
{
    public static WebViewObject webView;

    public static void Init(WebViewObject w)
    {
        webView = w;
    }
}

public class Photo
{
    public static bool isSave;
}
