using System.Collections.Generic;

namespace FlexUnitTool
{
	/// <summary>
	/// Undo履歴データクラス
	/// </summary>
    public class UndoRedoUnit
    {
		/// <summary>
		/// Undo用データ
		/// </summary>
        public byte[] undo;
		/// <summary>
		/// Redo用データ
		/// </summary>
        public byte[] redo;

		/// <summary>
		/// コンストラクタ
		/// </summary>
        public UndoRedoUnit()
        {
            this.undo = null;
            this.redo = null;
        }
    }

	/// <summary>
	/// Undo履歴管理クラス
	/// </summary>
    public class UndoRedoManager
    {
		/// <summary>
		/// 保存できるUndo個数制限
		/// </summary>
		public const int LIMIT_NUMBER_UNDO = 20;

		/// <summary>
		/// Undo履歴
		/// </summary>
		private System.Collections.Generic.LinkedList<UndoRedoUnit> mUndoStack;
		/// <summary>
		/// Redo履歴
		/// </summary>
		private System.Collections.Generic.LinkedList<UndoRedoUnit> mRedoStack;
		/// <summary>
		/// 超過分削除後のUndo情報
		/// </summary>
		private byte[] mUndoStream;
		/// <summary>
		/// コントロールの名称
		/// </summary>
		private string mControlName;
		/// <summary>
		/// 先頭アドレス
		/// </summary>
		private ushort mFirstAddress;
		/// <summary>
		/// ブロック名
		/// </summary>
		private string mBlockName;
		/// <summary>
		/// 表示コメント名
		/// </summary>
		private int mCommentID;
		/// <summary>
		/// 無効なUndo
		/// </summary>
		private bool mInvalidUndo;

		/// <summary>
		/// 名前
		/// </summary>
		public string ControlName
		{ 
			get { return mControlName; }
		}
		/// <summary>
		/// 先頭アドレス
		/// </summary>
		public ushort FistrAddress
		{
			get { return mFirstAddress; }
		}
		/// <summary>
		/// 表示ブロック名
		/// </summary>
		public string BlockName
		{
			get { return mBlockName; }
		}
		/// <summary>
		/// 表示コメント名
		/// </summary>
		public int CommentID
		{
			get { return mCommentID; }
		}
		/// <summary>
		/// Undoの有効状態 1.Undo可能状態へ戻し 2.一時Undoデータは削除
		/// </summary>
		public bool InvalidUndo
		{
			get { return mInvalidUndo; }
			set
			{
				mInvalidUndo = value;
				mUndoStream = null;
			}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public UndoRedoManager()
		{
			mUndoStack = new LinkedList<UndoRedoUnit>();
			mRedoStack = new LinkedList<UndoRedoUnit>();
		}
		/// <summary>
		/// 履歴クリア
		/// </summary>
		public void Clear()
		{
			mUndoStack.Clear();
			mRedoStack.Clear();
		}
		/// <summary>
		/// Undo情報設定
		/// </summary>
		/// <param name="stream">設定前履歴の内容</param>
		/// <param name="name">コントロールの名称</param>
		/// <param name="firstAddress">デバイスの先頭アドレス</param>
		/// <param name="blockName">ブロック名</param>
		/// <param name="commentID">コメントID</param>
		/// <returns>true:変更 false:変更無し</returns>
		public bool setUndo(byte[] stream, string name ,ushort firstAddress, string blockName, int commentID)
		{
			bool ret = false;
			if (!mInvalidUndo && mUndoStream == null)
			{
				mUndoStream = stream;
				ret = true;
                mControlName  = name;
				mFirstAddress = firstAddress;
				mBlockName    = blockName;
				mCommentID    = commentID;
			}

			return ret;
		}
		/// <summary>
		/// Redo情報設定
		/// 引数はUndoを発生させた後の設定内容
		/// Undo情報＜＝＞Redo情報
		/// </summary>
		/// <param name="stream">設定内容</param>
		public void setRedo(byte[] stream)
		{
			if (!mInvalidUndo && mUndoStream != null)
			{
				UndoRedoUnit unit = new UndoRedoUnit();
				unit.undo = mUndoStream;
				unit.redo = stream;

				mUndoStream = null;

				if (mUndoStack.Count >= LIMIT_NUMBER_UNDO)
				{
					mUndoStack.RemoveFirst();
				}

				mUndoStack.AddLast(unit);
				mRedoStack.Clear();
			}
		}
		/// <summary>
		/// Undo情報取出し
		/// Undo情報＜＝＞Redo情報
		/// </summary>
		/// <returns>Undo情報 無しならnull</returns>
		public byte[] getUndo()
		{
			byte[] ret = null;

			if (mUndoStack.Count > 0) 
			{
				UndoRedoUnit unit = mUndoStack.Last.Value;
				ret = unit.undo;

				mUndoStack.RemoveLast();
				mRedoStack.AddLast(unit);
			}

			return ret;
		}
		/// <summary>
		/// Redo情報を取出し
		/// Undo情報＜＝＞Redo情報
		/// </summary>
		/// <returns>Redo情報 無しならnull</returns>
		public byte[] getRedo()
		{
			byte[] ret = null;

			if (mRedoStack.Count > 0) 
			{
				UndoRedoUnit unit = mRedoStack.Last.Value;
				ret = unit.redo;

				mRedoStack.RemoveLast();
				mUndoStack.AddLast(unit);
			}

			return ret;
		}
		/// <summary>
		/// Undo設定済みチェック
		/// </summary>
		/// <returns>true:設定済み false:Undo情報が無い</returns>
		public bool canUndo()
		{
			bool ret = (mUndoStack.Count > 0);
			return ret;
		}
		/// <summary>
		/// Redo設定済みチェック
		/// </summary>
		/// <returns>true:設定済み false:Redo情報が無い</returns>
		public bool canRedo()
		{
			bool ret = (mRedoStack.Count > 0);
			return ret;
		}
		/// <summary>
		/// Undo設定済みチェック
		/// </summary>
		/// <returns>true:設定済み false:Undoが未設定</returns>
		public bool settedUndo()
		{
			bool ret = mUndoStream != null ? true : false;
			return ret;
		}
		/// <summary>
		/// Undoの消去
		/// </summary>
		public void eraseUndo()
		{
			mUndoStream = null;
		}
    }
}
