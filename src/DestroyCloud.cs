/// <summary>
/// A dust puff that plays its sound when asked and then goes back to the pool.
/// </summary>
public class DestroyCloud : AutoRecycle
{
    public AudioStatusBase music;

    public void Init(bool play)
    {
        if (play && music != null)
        {
            music.play();
        }
        Init();
    }
}
