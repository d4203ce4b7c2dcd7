/*
 * Static helpers shared by scene scripts: signed 2D angles, bulk changes to a GameObject's
 * renderers, behaviours, touch targets and animations, and a small CSV parser. Most helpers gather
 * components with GetComponentsInChildren, which includes the object itself, and apply the same
 * change to each one. switchEvent flips activeEvent on ITouchEvent components, which decides
 * whether TouchEventManager measures and hit-tests them.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Util {
    // ２つのベクトルのなす角度を獲得する
    public static float calcAngle(Vector2 v0, Vector2 v1) {
        // Vector2 is a struct, so normalising these parameters leaves the caller's vectors
        // unchanged.
        v0.Normalize();
        v1.Normalize();
        float ang = Vector2.Angle(v0, v1);
        // The 2D cross product gives the direction: v0=(1,0) with v1=(0,1) gives r=1 and +90, with
        // v1=(0,-1) gives r=-1 and -90. Mathf.Sign returns 1 for 0, so parallel or opposite
        // vectors give +0 or +180.
        float r = v0.x * v1.y - v0.y * v1.x;	// 左右回転計測
        ang *= Mathf.Sign(r);
        return ang;
    }

    // ２つのベクトルのなす角度を獲得し、その角度から回転速度を計算する
    public static float calcAngleAndRotSpeed(Vector2 v0, Vector2 v1, float maxRotationSpeed) {
        v0.Normalize();
        v1.Normalize();
        float ang = Vector2.Angle(v0, v1);
        // The unsigned angle is capped before the sign is applied, so the result stays within plus
        // or minus maxRotationSpeed; 120 degrees with a cap of 30 gives 30 or -30.
        ang = Mathf.Min(ang, maxRotationSpeed);							// 回転最大値
        float r = v0.x * v1.y - v0.y * v1.x;							// 左右回転計測
        ang *= Mathf.Sign(r);
        return ang;
    }

    public static void setColor(GameObject gO, Color col) {
        Renderer[] renderers = gO.GetComponentsInChildren<Renderer>();
        foreach (Renderer r in renderers) {
            if (r.material != null) {
                r.material.color = col;
            }
        }
    }

    public static void setRenderer(GameObject gO, bool flag) {
        Renderer[] renderers = gO.GetComponentsInChildren<Renderer>();
        foreach (Renderer r in renderers) {
            r.enabled = flag;
        }
    }

    public static void switchEvent(GameObject gO, bool flag) {
        System.Type typeT = typeof(ITouchEvent);
        MonoBehaviour[] monoBehaviours = gO.GetComponentsInChildren<MonoBehaviour>();
        foreach (MonoBehaviour component in monoBehaviours) {
            // Matching by interface lets any behaviour implementing ITouchEvent be toggled
            // whatever its concrete class.
            if (typeT.IsInstanceOfType(component)) {
                ((ITouchEvent)component).activeEvent = flag;
            }
        }
    }

    public static void switchAnimations(GameObject gO, bool flag) {
        Animation[] animations = gO.GetComponentsInChildren<Animation>();
        foreach (Animation animation in animations) {
            if (flag) {
                animation.Play();
            } else {
                animation.Stop();
            }
        }
    }
    /// <summary>
    /// Pausing sets every state's speed to 0 rather than stopping, so playback time is kept;
    /// resuming sets speed 1, not any earlier speed. Sample applies the current pose at once.
    /// </summary>
    public static void pauseAnimations(Animation aO, bool flag) {
        float speed = 1.0f;
        if (flag) {
            speed = 0.0f;
        }
        foreach (AnimationState state in aO) {
            state.speed = speed;
        }
        aO.Sample();
    }
    public static void pauseAnimations(GameObject gO, bool flag) {
        Animation[] animations = gO.GetComponentsInChildren<Animation>();
        foreach (Animation animation in animations) {
            pauseAnimations(animation, flag);
        }
    }
    public static void setSpeedAnimations(GameObject gO, float speed) {
        Animation[] animations = gO.GetComponentsInChildren<Animation>();
        foreach (Animation animation in animations) {
            foreach (AnimationState state in animation) {
                state.speed = speed;
            }
            animation.Sample();
        }
    }

    public static void switchCompornents(GameObject gO, bool flag) {
        MonoBehaviour[] monoBehaviours = gO.GetComponentsInChildren<MonoBehaviour>();
        foreach (MonoBehaviour bheviour in monoBehaviours) {
            bheviour.enabled = flag;
        }
    }
    /// <summary>
    /// Only direct children are iterated, yet each child's whole subtree is switched; behaviours on
    /// gO itself are left as they are.
    /// </summary>
    public static void switchChildCompornents(GameObject gO, bool flag) {
        int numChildren = gO.transform.GetChildCount();
        for (int i = 0; i < numChildren; ++i) {
            Transform child = gO.transform.GetChild(i);
            if (child.gameObject != null) {
                Util.switchCompornents(child.gameObject, flag);
            }
        }
    }

    /// <summary>
    /// Returns one string per row with its unquoted values re-joined by commas, and fills fields
    /// with each row's values. Input a, "b""c" ,d gives the row {a, b"c, d} and the line a,b"c,d.
    /// </summary>
    public static string[] csvToList(string csv, out List<string[]> fields) {
        // Stripping CR and LF from both ends keeps a trailing newline from producing an empty last
        // row.
        csv = csv.Trim('\r', '\n');

        List<string> lines = new List<string>();
        List<string> field = new List<string>();
        fields = new List<string[]>();

        int length = csv.Length;
        int i = 0, j = 0;
        string value = string.Empty;

        while (true) {
            while (i < length && (csv[i] == ' ' || csv[i] == '\t')) ++i;

            // A doubled quote is an escaped quote, so the scan jumps over each pair until a lone
            // quote closes the field; text between that quote and the next comma or LF is dropped.
            if (i < length && csv[i] == '"') {
                j = i;
                while (true) {
                    j = csv.IndexOf('"', j + 1);
                    if (j < 0) break;
                    if (j + 1 >= length || csv[j + 1] != '"') break;

                    ++j;
                }
                value = csv.Substring(i, j - i + 1);
                value = value.Substring(1, value.Length - 2).Replace("\"\"", "\"");
                ++j;

                while (j < length && csv[j] != ',' && csv[j] != '\n') ++j;
            } else {
                j = i;
                while (j < length && csv[j] != ',' && csv[j] != '\n') ++j;
                // Unquoted values end at a comma or LF; TrimEnd also removes a CR before the LF,
                // so CRLF text parses like LF text.
                value = csv.Substring(i, j - i);
                value = value.TrimEnd();
            }

            field.Add(value);
            // A row closes at LF or end of text; commas inside quotes never get here because the
            // quoted branch has already passed them.
            if (j >= length || csv[j] == '\n') {
                fields.Add(field.ToArray());
                string csvLine = field[0];
                for (int l=1;l<field.Count;l++){
                    csvLine += "," + field[l];
                }
                lines.Add(csvLine);
                field = new List<string>();
                if (j >= length) {
                    return lines.ToArray();
                }
            }
            i = j + 1;
        }
    }
}
