/*
 * The Spider hero: the Super hero's fight with the web object (tag "Web") as its shot, its own sound
 * and bullet pool, and Water as the all-fight enemy that no other hero attacks.
 */
using UnityEngine;

public class SpiderManHiroFight : SuperManHiroFight
{
    public GameObject web;
    protected override GameObject Shot { get { return web; } }
    protected override string Enemy { get { return "Water"; } }
    protected override string ShotSound { get { return "sp_2"; } }
    protected override string BulletPool { get { return "BulletSpider"; } }
    protected override float ShotSpread { get { return 0.5f; } }
}
