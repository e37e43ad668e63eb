/*
 * An item that can be shown.
 */
public interface IShowItem
{
    void On_Activate();
}
