namespace FlexUnitTool
{
    /// <summary>
    /// ユニットとのやり取りの結果 (uint[3] の [0]：処理結果)
    /// </summary>
    public enum EN_SD_FUNCRET : uint
    {
        en_FUNCRET_OK = 0,              // 正常
        en_FUNCRET_NO_IOLINK = 1,       // I/O番号に応答するユニットなし
        en_FUNCRET_ERROR = 2,           // 通信またはユニットの異常 ([1]/[2]を参照)
        en_FUNCRET_VERSION_ERR = 3,     // ユニットのバージョンが対応していない
        en_FUNCRET_DATA_ERR = 4,        // 書込み/読出しデータ不正
        en_FUNCRET_SEQLOG_START = 34,   // シーケンスロギング開始完了
        en_FUNCRET_SEQLOG_STOP = 35,    // シーケンスロギング停止完了
    }

    /// <summary>
    /// ユニット問い合わせ(WhoAreYou)の結果 (uint[3] の [1])
    /// </summary>
    public enum EN_SD_PROCLOADERR : uint
    {
        en_PROCLOAD_OK = 0,
        en_PROCLOAD_ERR = 1,            // クライアント未生成
    }

    /// <summary>
    /// 通信の結果 (uint[3] の [1]、WhoAreYou では [2])：クライアントの戻り値
    /// </summary>
    public enum EN_SD_CABRET : uint
    {
        EN_SD_CABRET_NORMAL = 0,
    }

    /// <summary>
    /// ユニットの応答結果 (uint[3] の [2])：ユニットの結果ワード
    /// </summary>
    public enum EN_SD_FPGARET : uint
    {
        EN_SD_FPGARET_NORMAL = 0,
        EN_SD_FPGARET_BUSY = 0xfffe,    // 他の要求を処理中/他ツール接続中
    }
}
