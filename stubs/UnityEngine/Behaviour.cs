// Stand-in for Unity's Behaviour: a Component that can be enabled and disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool enabledFlag = true;
		internal bool awoken;		// Awake was called
		internal bool live;			// OnEnable was called and no OnDisable since
		internal bool started;		// Start was called
		internal bool startQueued;	// waits for its Start

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (!ReferenceEquals(go, null)) Engine.Sync(this);
			}
		}
	}
}
