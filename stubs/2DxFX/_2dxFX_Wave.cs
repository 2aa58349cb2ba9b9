// Stand-in for 2DxFX (_2dxFX_Wave, a sprite wave shader effect): plain stand-in; it holds the wave
// distances and nothing is drawn.
using UnityEngine;

public class _2dxFX_Wave : MonoBehaviour
{
    public float _DistanceX;
    public float _DistanceY;
}
