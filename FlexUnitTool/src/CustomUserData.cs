/*
 * Serializable base for property-grid data classes, adding only a relative resource folder path
 * constant.
 */
using System;

namespace FlexUnitTool
{
    /// <summary>
    /// UnitsBase の拡張クラスのプロパティ定義を行うクラスのスーパークラス。
    /// このクラスを継承し、プロパティグリッドのフィールドを定義してください。
    /// </summary>
    [Serializable]
    public class CustomUserData : CustomBase 
    {
        public const string RESOURCE_FOLDER_NAME = @"Source\Resources\";
    }
}
