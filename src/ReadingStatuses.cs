namespace CloudWatcherDataDisplay
{
    /// <summary>
    /// The device's overall "safe" value: 1 when conditions are safe.
    /// </summary>
    public enum SafetyStatus
    {
        Unsafe,
        Safe
    }

    /// <summary>
    /// The device's "switch" value, 0 or 1.
    /// </summary>
    public enum SwitchStatus
    {
        Off,
        On
    }
}
