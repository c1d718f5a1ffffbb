/*
 * Plugin ID, name and version, used by BepInPlugin and as the Harmony ID.
 */
namespace DevNameTag
{
    internal class PluginInfo
    {
        public const string GUID = "com.fentaren.gorillatag.devnametag";
        public const string Name = "DevNameTag";
        public const string Version = "1.0.0";
    }
}
