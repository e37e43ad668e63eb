/*
 * Loads the fight scene that matches the game controller's current boss through SceneLoader, with
 * the default transition and -1f in every call. FlowerMonster sends the player to the training
 * scene until trainPlaygroundDone is set.
 */
using UnityEngine;

public class GoFightButton : MonoBehaviour {

    public void Action() {
        // A boss value with no case here loads no scene.
        switch (C_Game_Controller.Instance.currentBoss)
        {
            case Bosses.LavaMonster:
                {
                    OBTAVEL_Prototype.SceneLoader.Instance.SwitchToScene(OBTAVEL_Prototype.Scenes.Fight_Meteor, OBTAVEL_Prototype.SceneLoader.TransitionMethod.Default, -1f);
                    break;
                }
            case Bosses.WaterMonster:
                {
                    OBTAVEL_Prototype.SceneLoader.Instance.SwitchToScene(OBTAVEL_Prototype.Scenes.Fight_Water, OBTAVEL_Prototype.SceneLoader.TransitionMethod.Default, -1f);
                    break;
                }
            case Bosses.SpiderMonster:
                {
                    OBTAVEL_Prototype.SceneLoader.Instance.SwitchToScene(OBTAVEL_Prototype.Scenes.Fight_Spider, OBTAVEL_Prototype.SceneLoader.TransitionMethod.Default, -1f);
                    break;
                }
            case Bosses.TornadoMonster:
                {
                    OBTAVEL_Prototype.SceneLoader.Instance.SwitchToScene(OBTAVEL_Prototype.Scenes.Fight_Tornado, OBTAVEL_Prototype.SceneLoader.TransitionMethod.Default, -1f);
                    break;
                }
            case Bosses.CloudMonster:
                {
                    OBTAVEL_Prototype.SceneLoader.Instance.SwitchToScene(OBTAVEL_Prototype.Scenes.Fight_Cloud, OBTAVEL_Prototype.SceneLoader.TransitionMethod.Default, -1f);
                    break;
                }
            case Bosses.SlimeMonster:
                {
                    OBTAVEL_Prototype.SceneLoader.Instance.SwitchToScene(OBTAVEL_Prototype.Scenes.Fight_Slime, OBTAVEL_Prototype.SceneLoader.TransitionMethod.Default, -1f);
                    break;
                }
            case Bosses.FlowerMonster:
                {
                    // FlowerMonster is the only boss whose scene depends on another flag; until
                    // training is finished, TrainFight loads in place of Fight_Flower.
                    if (C_Game_Controller.Instance.trainPlaygroundDone)
                    {
                        OBTAVEL_Prototype.SceneLoader.Instance.SwitchToScene(OBTAVEL_Prototype.Scenes.Fight_Flower, OBTAVEL_Prototype.SceneLoader.TransitionMethod.Default, -1f);
                    }
                    else
                    {
                        OBTAVEL_Prototype.SceneLoader.Instance.SwitchToScene(OBTAVEL_Prototype.Scenes.TrainFight, OBTAVEL_Prototype.SceneLoader.TransitionMethod.Default, -1f);
                    }
                    break;
                }
        }
    }
}
