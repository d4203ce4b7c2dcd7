/*
 * Stage select button that shows a stage number and places a row of star sprites cloned from a
 * prefab under itself. If no SetStage call came first, Start fills it with stage 10 and three
 * stars.
 */
using UnityEngine;

public class UIStageButton : MonoBehaviour
{
    public exSpriteFont StageNumber;
    public GameObject StarPrefab;
    public Vector3 StarFirsrtPosition;
    public float StarDeltaX;
    // Set once a caller has set the button up, so Start keeps what it was given.
    private bool m_StageSet;

    void Start()
    {
        // The fallback runs only when m_StageSet is still false.
        if (!m_StageSet) SetStage(10, 3);        
    }

    public void SetStage(int iStageNumber)
    {
        m_StageSet = true;
        StageNumber.text = iStageNumber.ToString();
    }

    public void SetStage(int iStageNumber, int StarCount)
    {
        m_StageSet = true;
        StageNumber.text = iStageNumber.ToString();

        // A StarCount of zero or less adds no stars.
        for (int i = 0; i < StarCount; ++i)
        {
            GameObject StarObj = (GameObject)Instantiate(StarPrefab);
            // Each star draws with the button's own render camera.
            StarObj.GetComponent<exSprite>().renderCamera = GetComponent<exSprite>().renderCamera;
            StarObj.transform.parent = this.transform;
            // Stars step right by StarDeltaX. With StarDeltaX 0.5, the third star (i = 2) sits 1
            // local unit right of StarFirsrtPosition.
            StarObj.transform.localPosition = StarFirsrtPosition + Vector3.right * StarDeltaX * i;
        }

    }
}
