/*
 * Controls that implement this keep their starting location and size for scaling.
 */
using System.Drawing;

namespace FlexUnitTool
{
    /// <summary>
    /// 拡大縮小に対応するコントロール(初期表示位置・サイズを保持する)
    /// </summary>
    public interface IScalable
    {
        Point InitLocation { get; set; }
        Size InitSize { get; set; }
    }
}
