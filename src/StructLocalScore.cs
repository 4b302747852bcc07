/*
 * Holds one local score record: time, bomb count, date (kept as a float) and name. SetAll writes
 * all four, and GetBombd widens the int count to a float.
 */
using UnityEngine;

public struct StructLocalScore {

    float time;     //タイム
    int bombd;      //爆撃数
    float date;     //日付
    string name;    //名前

    public void SetAll(float t, int b, float d, string n) {
        time = t;
        bombd = b;
        date = d;
        name = n;
    } 
    public float GetTime()
    {
        return time;
    }
    public float GetBombd()
    {
        return bombd;
    }
    public float GetDate()
    {
        return date;
    }
    public string GetName()
    {
        return name;
    }
}
