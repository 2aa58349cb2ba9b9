// Stand-in for the Spine runtime for Unity (Spine.Unity.SkeletonAnimation, the skeleton's renderer):
// plain headless version. Nothing is drawn; its Update advances state by Time.deltaTime. The
// skeleton data is a blank placeholder: see Spine.SkeletonDataHost.
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        // Kept outside the component, so a copy made by Instantiate gets a state of its own.
        static readonly ConditionalWeakTable<SkeletonAnimation, Spine.AnimationState> states =
            new ConditionalWeakTable<SkeletonAnimation, Spine.AnimationState>();

        public Spine.AnimationState state { get { return states.GetValue(this, _ => new Spine.AnimationState()); } }

        /// <summary>The animation on track 0.</summary>
        public string AnimationName
        {
            get { TrackEntry current = state.GetCurrent(0); return current != null ? current.name : null; }
        }

        void Update() { state.Update(Time.deltaTime); }
    }
}
