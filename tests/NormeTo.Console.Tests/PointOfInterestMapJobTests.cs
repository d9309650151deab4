/*
 * Tests the ATM and branch map from a fixed position set through the NORMETO_LOCATION environment
 * variable. InBerlin onboards in one start, then sets the position only for the launch that
 * unlocks, opens tab 3 and types the test's input. The tests check the nearest-first order, the
 * branch filter, the call and route hand-offs, and place search with and without a result.
 */
using System;
using System.Linq;
using NormeTo.Core;
using Xunit;
using static NormeTo.Console.Tests.FreshStart;

namespace NormeTo.Console.Tests
{
    /// <summary>The ATM and branch map, typed into the program's start at a position in Berlin.</summary>
    public class PointOfInterestMapJobTests
    {

        private static void InBerlin(FreshStart start, string input)
        {
            start.Launch(OnBoarding);
            Environment.SetEnvironmentVariable("NORMETO_LOCATION", "52.52,13.40");
            try
            {
                start.Launch("PasswordInput = Geheim-2026\nValidatePassword\ntab 3\n" + input);
            }
            finally
            {
                // Runs even when the launch throws, so no later test starts with this position.
                Environment.SetEnvironmentVariable("NORMETO_LOCATION", null);
            }
        }

        [Fact]
        public void Map_ListsNearestFirst_FiltersBranches_AndHandsCallAndRouteToThePlatform()
        {
            FreshStart.Run(start =>
            {
                InBerlin(start, "ShowFilterMenu\nSelectFilter 2\nSelectPointOfInterest 5\nCall\n1\nDirections\n");

                var output = start.Output.ToString();
                var firstList = output.Substring(output.IndexOf("  PointsOfInterest:", StringComparison.Ordinal));
                // In the first list, from its marker on, the points must appear in rising
                // distance.
                Assert.True(firstList.IndexOf("Filiale Mitte", StringComparison.Ordinal) < firstList.IndexOf("Alexanderplatz", StringComparison.Ordinal));
                Assert.True(firstList.IndexOf("Alexanderplatz", StringComparison.Ordinal) < firstList.IndexOf("Hauptbahnhof", StringComparison.Ordinal));
                Assert.True(firstList.IndexOf("Hauptbahnhof", StringComparison.Ordinal) < firstList.IndexOf("Marienplatz", StringComparison.Ordinal));

                var detail = Assert.IsType<PointOfInterestDetailViewModel>(start.Start.Presenter.Visible);
                Assert.Equal("DRAVAVAN Filiale Mitte", detail.PointOfInterest.Name);
                // 0.005 degrees of longitude at latitude 52.52 is about 338 m, the distance
                // between the position and this branch.
                Assert.Equal("338 m", detail.DistanceToReferencePointOfInterestDisplayString);
                Assert.Contains("(call +49305550000)", output);
                // The start longitude prints as 13.4, the shortest form of the number.
                Assert.Contains("(map: route from 52.52,13.4 to DRAVAVAN Filiale Mitte at 52.52,13.405)", output);

                var map = (PointOfInterestMapViewModel)start.Start.Presenter.Path.Single(vm => vm is PointOfInterestMapViewModel);
                Assert.Equal(MapFilterType.DRAVAVANBranch, map.FilterType);
                // Filter 2 left only the branches.
                Assert.Equal(new[] { "DRAVAVAN Filiale Mitte", "DRAVAVAN Filiale Marienplatz" }, map.PointsOfInterest.Select(p => p.Name));
            });
        }

        [Fact]
        public void Search_ThatFindsNoPlace_LeavesTheListAndSaysSo()
        {
            FreshStart.Run(start =>
            {
                InBerlin(start, "FindGeolocationsForSearchString Nirgendwo\n");

                var map = Assert.IsType<PointOfInterestMapViewModel>(start.Start.Presenter.Visible);
                Assert.Contains("(no place found for \"Nirgendwo\")", start.Output.ToString());
                // A search without a result leaves the four points in their nearest-first order.
                Assert.Empty(map.GeolocationSearchResults);
                Assert.Equal("DRAVAVAN Filiale Mitte", map.PointsOfInterest.First().Name);
                Assert.Equal(4, map.PointsOfInterest.Count);
            });
        }

        [Fact]
        public void Search_ThatFindsAPlace_ListsNearestToIt()
        {
            FreshStart.Run(start =>
            {
                InBerlin(start, "FindGeolocationsForSearchString münchen\n");

                var map = Assert.IsType<PointOfInterestMapViewModel>(start.Start.Presenter.Visible);
                Assert.Equal("Marienplatz 2, 80331 München", map.GeolocationSearchResults.Single().Title);
                // The list is now sorted by distance to the found place, not to the position.
                Assert.Equal("DRAVAVAN Filiale Marienplatz", map.PointsOfInterest.First().Name);
            });
        }
    }
}
