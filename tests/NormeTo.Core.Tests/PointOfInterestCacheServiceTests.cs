using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace NormeTo.Core.Tests
{
    /// <summary>The map lists its points nearest first: longitude degrees shrink with the cosine of the latitude.</summary>
    public class PointOfInterestCacheServiceTests
    {
        class Location : AbstractLocationService
        {
            /// <summary>
            /// The distance is always zero, so only the service's own weighted ordering can decide
            /// which point comes first.
            /// </summary>
            public override double CalculateDistanceBetween(double firstLatitude, double firstLongitude, double secondLatitude, double secondLongitude) => 0;
        }

        [Fact]
        public async Task ClosestPointsOfInterest_WeighLongitudeByTheCosineOfTheLatitudeInDegrees()
        {
            // in Munich 0.01° to the east is about 740 m, 0.006° to the north about 660 m
            var east = new PointOfInterest { Name = "east", Latitude = 48.14, Longitude = 11.58 };
            var north = new PointOfInterest { Name = "north", Latitude = 48.146, Longitude = 11.57 };
            var cache = new PointOfInterestCacheService(new Location());
            await cache.LazySetPointsOfInterest(() => Task.FromResult<IList<PointOfInterest>>(new List<PointOfInterest> { east, north }));

            // cos 48.14° ≈ 0.67 weighs east at 0.0067 against north's 0.006. Reading 48.14 as
            // radians (cos ≈ -0.52) would weigh east at about 0.0052 and pick it.
            var closest = await cache.GetClosestPointsOfInterest(48.14, 11.57, 1);

            Assert.Equal("north", closest.Single().Name);
        }
    }
}
