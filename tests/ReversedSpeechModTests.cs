/*
 * Checks that between the mod's start and quit each Read leaves its segment reversed, and that
 * after quit Read copies samples in order again.
 */
using Xunit;

namespace MimesisReversedSpeech.Tests
{
    public class ReversedSpeechModTests
    {
        [Fact]
        public void ReadFillsReversedSamplesOnlyWhilePatched()
        {
            var pipeline = new Dissonance.Audio.Playback.DecoderPipeline(new float[] { 1, 2, 3, 4, 5, 6 });
            var buffer = new float[] { 9, 9, 9, 9, 9, 9, 9 };
            // Offset 2 and count 4, so the 9s at both ends must stay untouched.
            var segment = new System.ArraySegment<float>(buffer, 2, 4);
            var mod = new ReversedSpeechMod();
            mod.OnApplicationStart();
            try
            {
                Assert.True(pipeline.Read(segment));
                Assert.Equal(new float[] { 9, 9, 4, 3, 2, 1, 9 }, buffer);
                Assert.True(pipeline.Read(segment));
                // Only 5 and 6 remain; Read gives 5, 6, 0, 0, and reversing the whole segment puts
                // the silence first.
                Assert.Equal(new float[] { 9, 9, 0, 0, 6, 5, 9 }, buffer);
                Assert.False(pipeline.Read(segment));
                Assert.Equal(new float[] { 9, 9, 0, 0, 6, 5, 9 }, buffer);
            }
            finally
            {
                // Quitting in finally keeps a failed assert from leaving Read altered for the
                // in-order check below.
                mod.OnApplicationQuit();
            }

            pipeline = new Dissonance.Audio.Playback.DecoderPipeline(new float[] { 1, 2, 3, 4 });
            Assert.True(pipeline.Read(segment));
            Assert.Equal(new float[] { 9, 9, 1, 2, 3, 4, 9 }, buffer);
        }
    }
}
