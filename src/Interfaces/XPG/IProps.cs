/*
 * Declares four read-write strings: Name, ID, Class and Type.
 */
namespace RalvaNex.Interfaces.XPG
{
    public interface IProps
    {
        string Name { get; set; }
        string ID { get; set; }
        string Class { get; set; }
        string Type { get; set; }
    }
}
