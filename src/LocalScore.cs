/*
 * A component with private score properties and a Load method whose body is empty.
 */
using UnityEngine;
public class LocalScore : MonoBehaviour
{
    string Game { get; set; }
    float Time { get; set; }
    int Bombd { get; set; }
    string Date { get; set; }
    string Name { get; set; }

    public void Load()
    {
    }
}
