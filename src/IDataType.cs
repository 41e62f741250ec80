namespace CloudWatcherDataDisplay
{
    /// <summary>
    /// A source of readings. TheTimer and MainWindow fetch through it, whatever the source is.
    /// </summary>
    public interface IDataType
    {
        /// <summary>
        /// Returns the latest reading. isfirsttime selects the checked first-time path of Reading.
        /// </summary>
        Reading GetData(bool isfirsttime);
    }
}
