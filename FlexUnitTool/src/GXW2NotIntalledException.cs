/*
 * Exception that carries only a message and adds no data or behaviour of its own.
 */
using System;

namespace FlexUnitTool
{
    /// <summary>
    /// 連携するエンジニアリングツール（旧版）がインストールされていない
    /// </summary>
    public class GXW2NotIntalledException : Exception
    {
        public GXW2NotIntalledException(string message)
            : base(message)
        {
        }
    }
}
