namespace MimesisReversedSpeech.Example
{
    // The host's part: the loader starts and quits the mod; the game plays raw 32-bit float mono
    // samples from the first file through Read into the second.
    public static class Program
    {
        public static void Main(string[] args)
        {
            var decoded = System.Runtime.InteropServices.MemoryMarshal.Cast<byte, float>(System.IO.File.ReadAllBytes(args[0])).ToArray();
            var pipeline = new Dissonance.Audio.Playback.DecoderPipeline(decoded);

            var info = (MelonLoader.MelonInfoAttribute)System.Attribute.GetCustomAttribute(
                System.Reflection.Assembly.Load("ReversedSpeechMod"), typeof(MelonLoader.MelonInfoAttribute));
            var mod = (MelonLoader.MelonMod)System.Activator.CreateInstance(info.SystemType);
            mod.OnApplicationStart();

            // 960 samples: 20 ms at 48 kHz.
            var frame = new float[960];
            using (var output = System.IO.File.Create(args[1]))
            {
                while (pipeline.Read(new System.ArraySegment<float>(frame)))
                {
                    output.Write(System.Runtime.InteropServices.MemoryMarshal.AsBytes(new System.Span<float>(frame)));
                }
            }

            mod.OnApplicationQuit();
        }
    }
}
