/*
 * The game's scenes; each name is the scene's name as SceneLoader loads it. Road and Sky are the
 * driving and flying levels that DressUp leads to.
 */
namespace OBTAVEL_Prototype
{
    public enum Scenes
    {
        Intro, DressUp, Road, Sky, RoadMylt, DressOff, AllFight, TrainFight,
        PlayGround_Meteor, PlayGround_Water, PlayGround_Spiders, PlayGround_Tornado, PlayGround_Cloud,
        Playground_Slime, Playground_Flower,
        Fight_Meteor, Fight_Water, Fight_Spider, Fight_Tornado, Fight_Cloud, Fight_Slime, Fight_Flower
    }
}
