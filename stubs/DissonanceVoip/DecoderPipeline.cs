// Stand-in for the game's DissonanceVoip voice chat: plays back samples that are already decoded.
namespace Dissonance.Audio.Playback
{
    public class DecoderPipeline
    {
        private readonly float[] decoded;
        private int position;

        public DecoderPipeline(float[] decoded)
        {
            this.decoded = decoded;
        }

        public bool Read(System.ArraySegment<float> samples)
        {
            if (position >= decoded.Length) return false;
            int count = System.Math.Min(samples.Count, decoded.Length - position);
            System.Array.Copy(decoded, position, samples.Array, samples.Offset, count);
            // Fewer samples than the segment holds: the rest is silence.
            System.Array.Clear(samples.Array, samples.Offset + count, samples.Count - count);
            position += count;
            return true;
        }
    }
}
