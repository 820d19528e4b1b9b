/// <summary>
/// One ad type's unit id and its count of load retries.
/// </summary>
public class ADStatus
{
    public int loadNum;
    public string adId;
}
