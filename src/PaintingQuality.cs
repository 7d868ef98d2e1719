/*
 * Enumerates three quality levels: Low, Medium and High.
 */
namespace RalvaNex
{
    public enum PaintingQuality
    {
        Low,
        Medium,
        High
    }
}
