/*
 * Reverses, in place, each block of decoded voice audio that the DissonanceVoip playback pipeline
 * returns, so incoming speech plays backwards one block at a time. At startup it finds the
 * pipeline's Read method by reflection and attaches a Harmony postfix to it. The postfix then runs
 * after every successful Read and flips the samples that call just filled. At quit, the patches
 * made under this Harmony id are removed.
 */
using MelonLoader;

[assembly: MelonInfo(typeof(MimesisReversedSpeech.ReversedSpeechMod), "Mimesis Reversed Speech", "1.0.0", "example")]

namespace MimesisReversedSpeech
{
    public class ReversedSpeechMod : MelonMod
    {
        private HarmonyLib.Harmony harmony;

        public override void OnApplicationStart()
        {
            MelonLogger.Msg("Mimesis Reversed Speech loading...");
            harmony = new HarmonyLib.Harmony("com.example.mimesis.reversedspeech");

            // Any failure during patching is logged here instead of being allowed to escape the
            // startup callback.
            try
            {
                PatchDecoderPipeline();
            }
            catch (System.Exception e)
            {
                MelonLogger.Error(e.ToString());
            }
        }

        public override void OnApplicationQuit()
        {
            // The null check covers the case where OnApplicationStart never created the Harmony
            // instance.
            harmony?.UnpatchSelf();
        }

        private void PatchDecoderPipeline()
        {
            System.Reflection.Assembly dissonance = null;
            foreach (var asm in System.AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm.GetName().Name == "DissonanceVoip")
                {
                    dissonance = asm;
                    break;
                }
            }
            if (dissonance == null)
            {
                MelonLogger.Error("DissonanceVoip assembly not loaded");
                return;
            }

            var pipelineType = dissonance.GetType("Dissonance.Audio.Playback.DecoderPipeline", false);
            if (pipelineType == null)
            {
                MelonLogger.Error("DecoderPipeline type not found");
                return;
            }

            // This selects the instance overload, of any visibility, that takes a single
            // ArraySegment<float>.
            var readMethod = pipelineType.GetMethod("Read", 
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic,
                null, new System.Type[] { typeof(System.ArraySegment<float>) }, null);
            if (readMethod == null)
            {
                MelonLogger.Error("DecoderPipeline.Read not found");
                return;
            }

            // The lookup needs ReadPostfix to stay static and non-public.
            harmony.Patch(readMethod, postfix: new HarmonyLib.HarmonyMethod(
                typeof(ReversedSpeechMod).GetMethod("ReadPostfix", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)));

            MelonLogger.Msg("DecoderPipeline.Read patched successfully");
        }

        /// <summary>
        /// Worked example: with Offset 4 and Count 5, the loop swaps indices 4↔8 and 5↔7, then
        /// stops with index 6 in the middle.
        /// </summary>
        private static void ReadPostfix(ref bool __result, System.ArraySegment<float> samples)
        {
            if (!__result) return;
            var array = samples.Array;
            // With fewer than two samples there is nothing to swap.
            if (array == null || samples.Count < 2) return;

            int left = samples.Offset;
            int right = left + samples.Count - 1;
            while (left < right)
            {
                float tmp = array[left];
                array[left] = array[right];
                array[right] = tmp;
                left++;
                right--;
            }
        }
    }
}
