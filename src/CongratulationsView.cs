using UnityEngine;

/// <summary>
/// The panel shown after the last stage is cleared.
/// </summary>
public class CongratulationsView : MonoBehaviour
{
}
