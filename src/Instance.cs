/*
 * The game's content: the playground hero and the win-pose hero of each power and the cheering
 * families, as templates the scene copies. Kept across scenes. GetNewMessage picks the next threat
 * in a circle (C_Game_Controller.IndexBoss, first the flower) and makes its boss the current one.
 */
using UnityEngine;

namespace GD
{
    public class Instance : MonoBehaviour
    {
        public Hero[] heroes;
        public Hero[] winHeroes;
        public GameObject[] families;

        static Instance self;

        void Awake()
        {
            if (self == null)
            {
                self = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(this);
            }
        }

        public static Threat GetNewMessage()
        {
            C_Game_Controller game = C_Game_Controller.Instance;
            Threat threat = (Threat)game.IndexBoss;
            game.IndexBoss = game.IndexBoss + 1;
            game.currentBoss = (Bosses)threat;
            return threat;
        }

        /// <summary>A copy of the power's playground hero, as the template is; the caller places and shows it.</summary>
        public static GameObject GetHero(Powers power)
        {
            return Instantiate(Find(self.heroes, power));
        }

        public static GameObject GetWinHero(Powers power)
        {
            return Show(Instantiate(Find(self.winHeroes, power)));
        }

        public static GameObject GetFamily(Animal animal)
        {
            return Show(Instantiate(self.families[(int)animal]));
        }

        static GameObject Find(Hero[] list, Powers power)
        {
            foreach (Hero hero in list)
                if (hero.type == power) return hero.Object;
            return null;
        }

        static GameObject Show(GameObject go)
        {
            go.SetActive(true);
            return go;
        }
    }
}
