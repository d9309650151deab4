/*
 * Marks objects that carry a settable integer Weight.
 */
namespace NormeTo.Core
{
    public interface IWeightable
    {
        int Weight { get; set; }
    }
}
