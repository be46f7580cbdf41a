/*
 * Checks that a WelcomeGlobalFilter survives a round trip through ToXml and Load, and that Load
 * falls back to a filter built from defaults, flagged as such, when the XML cannot be parsed.
 */
using Model.WelcomeWindow;
using Xunit;

namespace GET.Tests.Model
{
    public class SerializerTests
    {
        [Fact]
        public void WelcomeFilterRoundTripsThroughXml()
        {
            WelcomeGlobalFilter filter = new WelcomeGlobalFilter();
            filter.Evolution.VersionPeriod = WelcomeGlobalFilter.EvolutionFilter.VersionPeriodEnum.FreeDate;
            filter.Evolution.SelectedVersion = "20240131";
            filter.OpId.MemberState = 7;
            // The empty entry in the middle does not come back: the loaded list is expected to
            // hold only the two non-empty ids.
            filter.OpId.OpIdList = new[] { "A", "", "B" };

            WelcomeGlobalFilter back = WelcomeGlobalFilter.Load(filter.ToXml());

            Assert.False(back.FlagWasFromDefault);
            Assert.Equal("20240131", back.Evolution.ComputedVersionId);
            Assert.Equal(7, back.OpId.MemberState);
            // ManagingAuthority was never set, so it is still null after the round trip.
            Assert.Null(back.OpId.ManagingAuthority);
            Assert.Equal(new[] { "A", "B" }, back.OpId.OpIdList);
        }

        [Fact]
        public void MalformedXmlFallsBackToDefaultFilter()
        {
            // The root element is never closed, so the text is malformed; Load still returns a
            // filter rather than throwing.
            WelcomeGlobalFilter back = WelcomeGlobalFilter.Load("<WelcomeGlobalFilter>");
            Assert.True(back.FlagWasFromDefault);
            Assert.Equal(WelcomeGlobalFilter.EvolutionFilter.VersionPeriodEnum.LastWeek, back.Evolution.VersionPeriod);
        }
    }
}
