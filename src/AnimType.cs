/*
 * Names the animation indexes that ItemDropMgr.AddAnim sends to the IOpenBox callback. Each value
 * matches the position of the same reward in animNameList, from card types at 0 to 3 through honey
 * at 14, with -1 meaning none.
 */
using UnityEngine;

/// <summary>
/// 开宝箱动画类型
/// </summary>
public class AnimType
{
    public const int none = -1;
    public const int xiong_da = 0;
    public const int xiong_er = 1;
    public const int guang_tou_qiang = 2;
    public const int qiang = 3;
    public const int xi_gua = 4;
    public const int tao_zi = 5;
    public const int xi_tie_shi = 6;
    public const int an_quan_mao = 7;
    public const int qian = 8;
    public const int quan_5 = 9;
    public const int quan_15 = 10;
    public const int quan_30 = 11;
    public const int activity = 12;
    public const int food_apple = 13;
    public const int food_honey = 14;
}
