/*
 * Three vertical placements: top, middle or bottom.
 */
namespace Solnetro.WPF
{
    public enum VertAlignment { Top, Middle, Bottom }
}
