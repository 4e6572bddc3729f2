/*
 * Names four file-board actions with fixed values, Add 0 through Rename 3.
 */
namespace ValsaTia.FileBoard
{
    public enum ActionType
    {
        Rename = 3,
        Move = 2,
        Delete = 1,
        Add = 0
    }
}
