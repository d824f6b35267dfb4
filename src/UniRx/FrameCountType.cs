namespace UniRx
{
    /// <summary>
    /// Update is 0 and the default; EndOfFrame has a usage limit noted below.
    /// </summary>
    public enum FrameCountType
    {
        Update,
        FixedUpdate,
        EndOfFrame, // can't use in ObserveEveryValueChanged
    }
}
