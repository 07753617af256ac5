/*
 * Sliced-sprite subclass whose type always reports Tiled.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite
{
	override public Type type { get { return Type.Tiled; } }
}
