/*
 * Declares an abstract HLS stream that exposes width, height, bandwidth and URL. It also has
 * methods that return its chunks and its child streams, each in a plain form and an All form.
 * Implementations supply every value.
 */
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
	/// <summary>
	/// Container for an available HLS stream
	/// </summary>
	public abstract class Stream
	{
		/// <summary>
		/// A chunk carries only a name.
		/// </summary>
		public struct Chunk
		{
			public string name;
		}

		public abstract int Width { get; }
		public abstract int Height { get; }
		public abstract int Bandwidth { get; }

		public abstract string URL { get; }
		public abstract System.Collections.Generic.List<Chunk> GetAllChunks();
		public abstract System.Collections.Generic.List<Chunk> GetChunks();
		public abstract System.Collections.Generic.List<Stream> GetAllStreams();
		public abstract System.Collections.Generic.List<Stream> GetStreams();
	}
}
