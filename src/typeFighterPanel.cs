/*
 * Drives a fighter-type selection screen with two frames. Start finds, for each enum name, a
 * fighter and a matching "Board" sprite under SetupSCRNBoardFrame3, and caches their local
 * transforms and each board's starting colour. Each Update, selMode picks which frame's behaviours
 * are enabled: the list frame dims every board and greys every fighter except selType, while the
 * single-board frame shows the selected type's colour.
 */
using UnityEngine;

public class typeFighterPanel : MonoBehaviour {
    private GameObject typeFighterBoard;
    private GameObject frame1;
    private GameObject frame3;
    private GameObject[] typeFighters = new GameObject[typeFighterNames.Length];
    private GameObject[] typeFighterBoards = new GameObject[typeFighterNames.Length];
    private enum TypeFighters {
        typeAFighter,
        typeBFighter,
        typeCFighter
    }
    private TypeFighters selType;
    private bool selMode;
    /// <summary>
    /// Static initialisation runs before any instance exists, so the arrays above, sized from this,
    /// get one slot per enum value, three here.
    /// </summary>
    private static string[] typeFighterNames = System.Enum.GetNames(typeof(TypeFighters));
    private FighterParam[] fighterParam = new FighterParam[typeFighterNames.Length];
    private struct FighterParam {
        public Vector3 fighterPos;
        public Quaternion fighterRot;
        public Vector3 fighterScl;
        public Color bgColor;
    }
    void Start() {
        frame1 = transform.FindChild("SetupSCRNBoardFrame1").gameObject;
        frame3 = transform.FindChild("SetupSCRNBoardFrame3").gameObject;
        typeFighterBoard = frame1.transform.FindChild("typeFighterBoard").gameObject;
        for (int i = 0; i < typeFighterNames.Length; i++) {
            typeFighters[i] = frame3.transform.FindChild(typeFighterNames[i]).gameObject;
            typeFighterBoards[i] = frame3.transform.FindChild(typeFighterNames[i] + "Board").gameObject;
            fighterParam[i].fighterPos = typeFighters[i].transform.localPosition;
            fighterParam[i].fighterRot = typeFighters[i].transform.localRotation;
            fighterParam[i].fighterScl = typeFighters[i].transform.localScale;
            fighterParam[i].bgColor = typeFighterBoards[i].GetComponent<exSprite>().color;
        }
    }

    void Update() {
        if (selMode == false) {
            Util.switchCompornents(frame1, false);
            Util.switchCompornents(frame3, true);
            for (int i = 0; i < typeFighterNames.Length; i++) {
                // Colour division halves alpha as well as RGB; starting from the cached colour
                // each frame keeps boards from darkening further on every pass.
                typeFighterBoards[i].GetComponent<exSprite>().color = fighterParam[i].bgColor / 2.0f;
                Util.setColor(typeFighters[i], Color.gray);
            }
            typeFighterBoards[(int)selType].GetComponent<exSprite>().color = fighterParam[(int)selType].bgColor;
            Util.setColor(typeFighters[(int)selType], Color.white);
        } else {
            Util.switchCompornents(frame1, true);
            Util.switchCompornents(frame3, false);
            typeFighterBoard.GetComponent<exSprite>().color = fighterParam[(int)selType].bgColor;
        }
    }
}
