/*
 * Sound names written as identifiers; ToString() gives the name in the sound bank.
 */
public enum Sounds { mt_boom_small, slime }
