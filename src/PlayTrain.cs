using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayTrain : MonoBehaviour
{
    protected List<System.Func<float>> _chainOfFuncts = new List<System.Func<float>>();

    private void Start()
    {
        AddFunctionsToChainFirst();

        StartCoroutine(StartLevelActions());
    }

    float AAA()
    {
        float t = 0;
       
        return t;
    }

    float BBB()
    {
        return 0;
    }

    private void AddFunctionsToChainFirst()
    {
        _chainOfFuncts.Add(() => AAA());
        _chainOfFuncts.Add(() => BBB());
    }

    protected IEnumerator StartLevelActions()
    {
        int countActions = 0;
        float delay = 0;

        while (true)
        {
            if (countActions == _chainOfFuncts.Count)
                break;

            delay = _chainOfFuncts[countActions]();
            countActions++;
            yield return new WaitForSeconds(delay);
        }
    }
}
