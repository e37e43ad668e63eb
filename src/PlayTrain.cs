/*
 * Runs a list of functions one after another in a coroutine; each returns the seconds to wait
 * before the next one runs.
 */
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

    float FirstAction()
    {
        return 0;
    }

    float SecondAction()
    {
        return 0;
    }

    private void AddFunctionsToChainFirst()
    {
        _chainOfFuncts.Add(() => FirstAction());
        _chainOfFuncts.Add(() => SecondAction());
    }

    protected IEnumerator StartLevelActions()
    {
        int countActions = 0;
        float delay = 0;

        while (true)
        {
            // The loop ends once every function has run, so an empty list ends at once.
            if (countActions == _chainOfFuncts.Count)
                break;

            // Both current actions return 0, but the coroutine still yields between them.
            delay = _chainOfFuncts[countActions]();
            countActions++;
            yield return new WaitForSeconds(delay);
        }
    }
}
