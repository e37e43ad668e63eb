/*
 * The families that can cheer on the win screen; GD.Instance holds one object for each, in this order.
 */
namespace GD
{
    public enum Animal { hippo, raccoon, dog }
}
