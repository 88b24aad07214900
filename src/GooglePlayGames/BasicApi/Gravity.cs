/*
 * Placement options for popups, each member given an explicit integer value.
 */
namespace GooglePlayGames.BasicApi
{
    // Gravity controlling popups.
    public enum Gravity
    {
        TOP = 48,
        BOTTOM = 80,
        LEFT = 3,
        RIGHT = 5,
        CENTER_HORIZONTAL = 1,
    }
}
