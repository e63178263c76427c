// Stand-in for 2DxFX (shader effects): the effects draw nothing here, so they are empty components
// that DragJelly switches on and off.
using UnityEngine;

public class _2dxFX_Jelly : MonoBehaviour { }

public class _2dxFX_Liquid : MonoBehaviour { }
