/*
 * Non-blocking busy flag. TryLock claims it atomically under SyncRoot and returns false if it is
 * already held, and Unlock releases it, so callers must pair the two calls.
 */
namespace Lorsalix.App.Common
{
	public abstract class LockableObject
	{
		public bool IsBusy
		{
			get
			{
				return this._IsBusy;
			}
			protected set
			{
				this._IsBusy = value;
			}
		}

		protected bool TryLock()
		{
			lock (this.SyncRoot)
			{
				if (!this._IsBusy)
				{
					this._IsBusy = true;
					return true;
				}
			}

			return false;
		}

		protected void Unlock()
		{
			lock (this.SyncRoot)
			{
				this._IsBusy = false;
			}
		}

		protected object SyncRoot = new object();

		private volatile bool _IsBusy;
	}
}
