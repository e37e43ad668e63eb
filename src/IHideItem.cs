/*
 * An item that can be hidden.
 */
public interface IHideItem
{
    void On_Deactivate();
}
