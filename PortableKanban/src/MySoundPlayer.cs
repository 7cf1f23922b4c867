using System.IO;
using System.Media;
using System.Threading;

namespace PortableKanban
{
	/// <summary>
	/// Sound player that can repeat a sound a fixed number of times on a background thread.
	/// </summary>
	internal class MySoundPlayer: SoundPlayer
	{
		private volatile bool _isPlaying;
		private Thread _threadSound;
		private volatile int _count;

		public MySoundPlayer(string file)
			: base(file)
		{
		}

		public MySoundPlayer(Stream stream)
			: base(stream)
		{
		}

		public bool IsPlaying
		{
			get { return _isPlaying; }
		}

		/// <summary>
		/// A count of zero or less starts the thread but plays nothing.
		/// </summary>
		public void PlayLooping(int count)
		{
			// An earlier loop still playing is stopped first.
			Stop();
			_threadSound = new Thread(PlaySoundThread);
			_count = count;
			_threadSound.Start();
		}

		public void Stop()
		{
			if (_threadSound != null)
			{
				// Thread.Abort stops the loop between or during plays; base.Stop then halts the
				// current sound.
				_threadSound.Abort();
			}

			base.Stop();
		}

		protected virtual void PlaySoundThread()
		{
			// IsPlaying stays true while the loop runs, and is reset also when the thread is aborted.
			_isPlaying = true;

			try
			{
				for (int i = 0; i < _count; i++)
				{
					PlaySync();
				}
			}
			finally
			{
				_isPlaying = false;
			}
		}
	}
}
