/*
 * Four speaker modes with fixed values 0 through 3.
 */
namespace DAXDesktopUI.ViewModel
{
    public enum SpearkerMode
    {
        Laptop = 0,
        Stand = 1,
        Tablet = 2,
        Tent = 3
    };
}
