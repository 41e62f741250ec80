using System;
using Xunit;

namespace CloudWatcherDataDisplay.Tests
{
    /// <summary>
    /// Shares a collection with SourceTests so xUnit runs them one at a time, since both change
    /// static Settings and TheTimer state.
    /// </summary>
    [Collection("Settings and TheTimer")]
    public class RuleTests
    {
        /// <summary>
        /// Throws the given exception from GetData so TheTimer's failure handling can be checked.
        /// </summary>
        private class FailingGetter : IDataType
        {
            private readonly Exception failure;
            public FailingGetter(Exception failure) { this.failure = failure; }
            public Reading GetData(bool isfirsttime) => throw failure;
        }

        [Fact]
        public void FirstTimeChecksEachReadingAndTheUpdateBuildsThemAll()
        {
            // DataAntiquity text is what a Reading shows as DataGMTTime.
            TheTimer.DataAntiquity = "Data is 7\nseconds old";
            LastReadings sparse = new LastReadings { Clouds = -12, Wind = -1, RawIR = -20.5 };

            // A first-time reading leaves readings such as Wind -1 and missing Humidity null,
            // while the update builds every one.
            Reading first = new Reading(sparse, true);
            Reading update = new Reading(sparse, false);

            Assert.Equal("Data is 7\nseconds old", first.DataGMTTime);
            Assert.NotNull(first.Clouds);
            Assert.Null(first.Wind);
            Assert.Null(first.Humidity);
            Assert.Null(first.GPS);
            Assert.Equal("-1", update.Wind.ToString());
            Assert.Equal("-", update.Humidity.ToString());
            Assert.Equal("RawIR", first.RawIR.Name);
            Assert.Equal("RawIR", update.RawIR.Name);
        }

        [Fact]
        public void SafetyStatusTextIsParsedExactly()
        {
            // A null status gives NotApplicable; text that does not match exactly, like lowercase
            // "safe", gives Error.
            Assert.Equal(SafetyorNA.NotApplicable, new IndividualReading("Rain", 1, "", null).SafetyStatus);
            Assert.Equal(SafetyorNA.Error, new IndividualReading("Rain", 1, "", "safe").SafetyStatus);
        }

        [Fact]
        public void TimerFailuresCarryTheTextsMainWindowMatches()
        {
            // Start keeps a timeout's message but turns other failures into "No data available.";
            // UpdateGetter reports "No data first time" even for a timeout.
            Assert.Equal("slow", Assert.Throws<TimeoutException>(() => TheTimer.Start(new FailingGetter(new TimeoutException("slow")))).Message);
            Assert.Equal("No data available.", Assert.Throws<Exception>(() => TheTimer.Start(new FailingGetter(new InvalidOperationException("x")))).Message);
            Assert.Equal("No data first time", Assert.Throws<Exception>(() => TheTimer.UpdateGetter(new FailingGetter(new TimeoutException("slow")))).Message);
        }
    }
}
