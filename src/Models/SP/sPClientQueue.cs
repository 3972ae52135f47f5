/*
 * Declares a class with no members, so nothing here runs.
 */
namespace apiSmartLanvetia.Models.SP
{
    public class sPClientQueue
    {
    }
}
