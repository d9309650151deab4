/*
 * States of the point-of-interest info view: Collpased, Peek or Expanded.
 */
namespace NormeTo.Core
{
    public enum PoiInfoViewState
    {
        Collpased,
        Peek,
        Expanded
    }
}
