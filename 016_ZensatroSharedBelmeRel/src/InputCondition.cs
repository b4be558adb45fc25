using System.Collections;

namespace Zensatro.Shared.BelmeRel
{
  /// <summary>
  /// 入力条件
  /// </summary>
  public struct InputCondition
  {
    /// <summary>入力チャンネル数</summary>
    public int ChannelCount { get; set; }
    /// <summary>入力REVチャンネル数</summary>
    public int RevChannelCount { get; set; }
    /// <summary>入力TRIGチャンネル数</summary>
    public int TrigDataCount { get; set; }
    /// <summary>入力OPTチャンネル数</summary>
    public int OptDataCount { get; set; }
    /// <summary>入力OVERチャンネル数</summary>
    public int OverDataCount { get; set; }
    /// <summary>入力SigOUTチャンネル数</summary>
    public int SigoutDataCount { get; set; }
    /// <summary>入力アドレスチャンネル数</summary>
    public int AddrDataCount { get; set; }
    /// <summary>入力チャンネル有効無効</summary>
    public BitArray ChannelEnabled { get; set; }
    /// <summary>入力データの複素数区分</summary>
    public InputChannelBufferKind ChannelBufferKind { get; set; }
  }
}
