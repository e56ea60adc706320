// Stand-in for the MelonLoader mod loader, a host program not to be had here: only the members the mod calls.
namespace MelonLoader
{
    public abstract class MelonMod
    {
        public virtual void OnApplicationStart()
        {
        }

        public virtual void OnApplicationQuit()
        {
        }
    }

    // Names the mod class that the loader creates from the mod assembly.
    [System.AttributeUsage(System.AttributeTargets.Assembly)]
    public class MelonInfoAttribute : System.Attribute
    {
        public MelonInfoAttribute(System.Type type, string name, string version, string author)
        {
            SystemType = type;
        }

        public System.Type SystemType { get; }
    }

    public static class MelonLogger
    {
        public static void Msg(string text)
        {
            System.Console.WriteLine(text);
        }

        public static void Error(string text)
        {
            System.Console.Error.WriteLine(text);
        }
    }

    // HarmonyX's UnpatchSelf, which Lib.Harmony lacks, handed on to Lib.Harmony's UnpatchAll.
    public static class HarmonyExtensions
    {
        public static void UnpatchSelf(this HarmonyLib.Harmony harmony)
        {
            harmony.UnpatchAll(harmony.Id);
        }
    }
}
