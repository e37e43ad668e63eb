/*
 * The bosses in the order of GD.Threat. The names are also the names of the boss objects, sprites
 * and pools, so they must stay as they are.
 */
public enum Bosses { LavaMonster, WaterMonster, SpiderMonster, TornadoMonster, CloudMonster, SlimeMonster, FlowerMonster }
