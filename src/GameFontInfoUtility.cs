/*
 * Converts between Unity colors and ARGB hex, and saves or loads every GameFontInfo public field
 * of an AppResources through JSON. Both JSON methods find fonts by reflection, using each field's
 * name as its JSON key. ParseFontsToJson writes font name, sizes and three colors, formatted by
 * ColorToHex, to DownloadFontsJson.json. LoadFontsFromJson reads the same keys back, parses the
 * colors with HexToColor and updates the existing font objects in place.
 */
using System;
using LitJson;
using System.IO;
using System.Reflection;

namespace AssemblyCSharp
{
	public static class GameFontInfoUtility
	{
		public static string ColorToHex(UnityEngine.Color color)
		{
			// Each channel is scaled to 0–255 and truncated, so 0.5 becomes 127, which is 7F.
			int a = (int)(color.a * 255);
			int r = (int)(color.r * 255);
			int g = (int)(color.g * 255);
			int b = (int)(color.b * 255);
			
			// Alpha comes first and single digits get a leading zero; opaque red (1,0,0,1) gives
			// "#FFFF0000".
			return "#" + (a.ToString("X").Length == 1 ? "0" + a.ToString("X") : a.ToString("X")) +
				(r.ToString("X").Length == 1 ? "0" + r.ToString("X") : r.ToString("X")) +
					(g.ToString("X").Length == 1 ? "0" + g.ToString("X") : g.ToString("X")) +
					(b.ToString("X").Length == 1 ? "0" + b.ToString("X") : b.ToString("X"));
		}
		
		public static UnityEngine.Color HexToColor(uint argb)
		{
			// Unpacks ARGB bytes from high to low; 0xFF00FF00 gives opaque green (0,1,0,1).
			float a = (byte)((argb & 0xff000000) >> 0x18);
			float r = (byte)((argb & 0x00ff0000) >> 0x10);
			float g = (byte)((argb & 0x0000ff00) >> 0x08);
			float b = (byte)((argb & 0x000000ff) >> 0x00);
			
			return new UnityEngine.Color(r / 255.0f, g / 255.0f, b / 255.0f, a / 255.0f);
		}
		
		
		public static void ParseFontsToJson(AppResources res) {
			
			// Only public fields are read; properties are not included.
			FieldInfo[] fields = res.GetType().GetFields();
			
			JsonData json = new JsonData();
			
			foreach (var field in fields) {
				try {
					object fieldValue = field.GetValue(res);
					
					
					if(fieldValue is GameFontInfo) {
						var info = fieldValue as GameFontInfo;
						
						JsonData value = new JsonData();
						
						value["FontName"] = info.FontName;
						value["Size"] = info.Size;
						value["BigSize"] = info.BigSize;
						value["color"] = ColorToHex(info.color);
						value["selectedColor"] = ColorToHex(info.selectedColor);
						value["SecondaryColor"] = ColorToHex(info.SecondaryColor);
						
						// The field name is the key, which LoadFontsFromJson relies on to match
						// entries back up.
						json[field.Name] = value;
					}
					
				}
				catch(Exception) {
					
				}
			}
			
			// The relative path puts the file in the process's current working directory.
			StreamWriter outStream = new StreamWriter("DownloadFontsJson.json");
			outStream.WriteLine(json.ToJson());
			outStream.Close();
			
		}
		
		public static void LoadFontsFromJson(JsonData json, AppResources res) {
			
			FieldInfo[] fields = res.GetType().GetFields();
			
			foreach (var field in fields) {
				try {
					object fieldValue = field.GetValue(res);
					
					
					if(fieldValue is GameFontInfo) {
						var info = fieldValue as GameFontInfo;
						
						// A missing key or a parse failure throws and skips the rest of that font,
						// so properties already assigned above the failure keep their new values.
						info.FontName = json[field.Name]["FontName"].ToString();
						info.Size = int.Parse(json[field.Name]["Size"].ToString());
						info.BigSize = int.Parse(json[field.Name]["BigSize"].ToString());

						// The "#" is removed before base-16 parsing, so "#FFFF0000" becomes
						// 0xFFFF0000.
						info.color = HexToColor(Convert.ToUInt32(json[field.Name]["color"].ToString().Replace("#",""), 16));
						info.selectedColor = HexToColor(Convert.ToUInt32(json[field.Name]["selectedColor"].ToString().Replace("#",""), 16));
						info.SecondaryColor = HexToColor(Convert.ToUInt32(json[field.Name]["SecondaryColor"].ToString().Replace("#",""), 16));
						
						// Writes the same, already updated instance back to the field.
						field.SetValue(res, info);
					}
					
				}
				catch(Exception) {
					
				}
			}
		}
	}
}
