// Stand-in for the Java class com.elronia.unity.data.PayData: what one MelvoNex payment is for.
using java.util;

namespace com.elronia.unity.data {

	internal class PayData {
		public readonly string goodsDesc;
		public readonly int price;
		public readonly HashMap map;

		public PayData(string goodsDesc, int price, HashMap map) {
			this.goodsDesc = goodsDesc;
			this.price = price;
			this.map = map;
		}
	}
}
