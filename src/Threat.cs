/*
 * The threats the Intro announces, in the order of Bosses: each threat's boss has the same index.
 */
namespace GD
{
    public enum Threat { fire, water, spider, tornado, cloud, slime, flower }
}
