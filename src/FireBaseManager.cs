/*
 * Passes event names straight to Firebase Analytics through the single Instance that Init creates.
 */
using Firebase.Analytics;

public class FireBaseManager
{
    public static FireBaseManager Instance;

    public static void Init()
    {
        Instance = new FireBaseManager();
    }

    public void Analytics(string eventName)
    {
        FirebaseAnalytics.LogEvent(eventName);
    }
}
