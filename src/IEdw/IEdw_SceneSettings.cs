/*
 * Carries scene options as public fields: light switches, light intensity, floor repeats, and
 * selections and paths held as strings.
 */
namespace IEdw
{
	public class IEdw_SceneSettings
	{
		public int ModificationType;
		public float LightIntensity;
		public int FloorRepeats;
		public bool IsLightingModeEnabled;
		public bool IsShadowEnabled;
		public bool IsSSAOEnabled;
		public bool IsHorizonFadeEnabled;
		public string IPAddress;
		public string SkySelection;
		public string FloorSelection;
		public string EnvironmentFilePath;

		/// <summary>
		/// Fields not set here keep their defaults: zero for the numbers and null for the strings.
		/// </summary>
		public IEdw_SceneSettings()
		{
			IsLightingModeEnabled = false;
			IsShadowEnabled = false;
			IsSSAOEnabled = false;
			IsHorizonFadeEnabled = false;
		}
	}
}
