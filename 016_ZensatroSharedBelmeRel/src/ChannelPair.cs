/*
 * Pairs a response channel index with an input channel index as a value type compared field by
 * field.
 */
namespace Zensatro.Shared.BelmeRel {
	 /// <summary>
	/// チャンネルペア設定
	/// </summary>
	public struct ChannelPair {
		/// <summary>
		/// 応答表示チャンネルインデックス
		/// </summary>
		public int ResponseChannel;
		/// <summary>
		/// 入力チャンネルインデックス
		/// </summary>
		public int InputChannel;
		public ChannelPair(int responseChannel,int inputChannel) {
			ResponseChannel = responseChannel;
			InputChannel = inputChannel;
		}

		public static bool operator ==(ChannelPair a,ChannelPair b) {
			return (a.ResponseChannel == b.ResponseChannel && a.InputChannel == b.InputChannel);
		}
		public static bool operator !=(ChannelPair a,ChannelPair b) {
			return (a.ResponseChannel != b.ResponseChannel || a.InputChannel != b.InputChannel);
		}
		public override bool Equals(object other) {
			if (ReferenceEquals(other,null)) return false;
			if (!(other is ChannelPair)) return false;
			ChannelPair cp = (ChannelPair)other;
			return (this.ResponseChannel == cp.ResponseChannel && this.InputChannel == cp.InputChannel);
		}
		/// <summary>
		/// XOR makes swapped pairs such as (1,2) and (2,1) hash alike, and any pair of equal
		/// indices hash to 0; equality still tells them apart.
		/// </summary>
		public override int GetHashCode() {
			return this.ResponseChannel ^ this.InputChannel;
		}
	}
}
