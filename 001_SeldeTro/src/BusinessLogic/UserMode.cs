/*
 * Three user modes, Parent = 0 through Productivity = 2, so the default is Parent.
 */
namespace SeldeTro.BusinessLogic;

public enum UserMode
{
    Parent,
    Employee,
    Productivity
}
