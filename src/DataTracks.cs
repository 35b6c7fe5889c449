/// <summary>
/// Track numbers, the indices of TrackControl.ListTracks.
/// </summary>
public static class DataTracks
{
    public const int Track1 = 0;
    public const int Track2 = 1;
    public const int Track3 = 2;
    public const int Track4 = 3;
    public const int Track5 = 4;
    public const int Track6 = 5;
    public const int Track7 = 6;
    public const int Track8 = 7;
    public const int Track9 = 8;
}
