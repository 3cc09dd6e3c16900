/*
 * Maps an equipment quality to the sprite name of its level frame, through one shared instance
 * made when the class loads; a quality with no case gives an empty string.
 */
namespace AssemblyCSharp
{
	public class EquipmentLevelConvertor
	{

		private EquipmentLevelConvertor() {}

		private static EquipmentLevelConvertor instance = new EquipmentLevelConvertor ();

		public string parse(kQuality quality) {
			switch(quality) {
			case kQuality.white:
				return "UI_ItemLevelGrey";
			case kQuality.green:
				return "UI_ItemLevelGreen";
			case kQuality.blue:
				return "UI_ItemLevelBlue";
			case kQuality.purple:
				return "UI_ItemLevelPurple";
			case kQuality.orange:
				return "UI_ItemLevelOrange";
			default:
				return string.Empty;
			}
		}

		public static EquipmentLevelConvertor sharedInstance() {
			return instance;
		}
	
	}
}
