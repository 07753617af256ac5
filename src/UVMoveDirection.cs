using UnityEngine;

/// <summary>
/// Direction in which a UV scroll moves.
/// </summary>
public enum UVMoveDirection
{
    Left,   //--向左
    Right,  //--向右
    Up,     //--向上
    Down    //--向下
}
