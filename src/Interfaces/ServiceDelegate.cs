/*
 * Declares a void callback that receives one ISymTab of data.
 */
namespace RalvaNex.Interfaces
{
    public delegate void ServiceDelegate(ISymTab data);
}
