/*
 * The heroes in the order of GD.Powers (PlaygroundController casts one to the other). The names are
 * also object names the levels look for.
 */
public enum Heroes { SuperHippa, SpiderHippa, HippaBetman, HippaHulk, IronHippa }
