using System;
using System.Drawing;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using C1.Util.Configuration;
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using log4net;
using WeifenLuo.WinFormsUI.Docking;
using FlexUnitTool.Properties;
using DataStore;
using System.Collections.Generic;

namespace FlexUnitTool
{
    partial class MainFrame
    {
        /// <summary>
        /// Undo/Redoレジスタ
        /// </summary>
        [Serializable]
        private partial class UndoRedoInfo
        {
            /// <summary>
            /// 全体回路Undo/Redo保存域
            /// </summary>
            public AllCircuitUC.UndoRedoInfo allCircuitInfo;
            /// <summary>
            /// データ管理Undo/Redo保存域
            /// </summary>
            public DataManage.UndoRedoInfo dataMagInfo;

            /// <summary>
            /// スクロールポジション
            /// </summary>
            public Point scrollPosition;
            /// <summary>
            /// 編集ウィンドウサイズ
            /// </summary>
            public Size formSize;
            /// <summary>
            /// ピクチャボックスサイズ
            /// </summary>
            public Size picBoxSize;
            /// <summary>
            /// 選択タブ
            /// </summary>
            public string selectedTab;
            /// <summary>
            /// フォーカス名
            /// </summary>
            public string focusedName;
            /// <summary>
            /// フォーカスアドレス
            /// </summary>
            public UInt16 focusedAddress;
            /// <summary>
            /// フォーカスブロック名
            /// </summary>
            public string focusedBlockName;
            /// <summary>
            /// コメントID
            /// </summary>
            public int commentID;
            /// <summary>
            /// タブ内容
            /// </summary>
            public List<string> tabNames;
            /// <summary>
            /// アクティブになっていたウィンドウの一覧
            /// </summary>
            public List<string> activeWindowNames;

        }
    }
}
