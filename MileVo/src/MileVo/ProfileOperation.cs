/*
 * Profile actions, each pinned to an explicit value from 0 to 5.
 */
namespace MileVo
{
    public enum ProfileOperation
    {
        Add = 0,
        Delete = 1,
        Rename = 2,
        Copy = 3,
        Import = 4,
        Export = 5
    }
}
