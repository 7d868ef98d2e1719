/*
 * Enumerates two base kinds: PAGE and CARD.
 */
namespace RalvaNex.Interfaces.XPG
{
    public enum XPGBaseType
    {
        PAGE,
        CARD
    }
}
