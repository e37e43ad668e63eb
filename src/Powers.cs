/*
 * The five hero powers in the order of Heroes (SuperHippa..IronHippa), which casts between them rely on.
 */
namespace GD
{
    public enum Powers { super, spider, bat, hulk, iron }
}
