// Stand-in for the Spine runtime (Spine, Spine.Unity): a skeleton keeps the attachment of each
// slot, and the animation state keeps a current entry and a queue a track. An entry lasts a fixed
// time advanced by SkeletonAnimation's Update; then the next queued one plays, and a finished
// entry with nothing queued leaves its track empty unless it loops.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Spine
{
    public class Attachment
    {
        public string Name;
        public Attachment(string name) => Name = name;
    }

    public class Slot
    {
        public Attachment Attachment;
    }

    public class Skeleton
    {
        public readonly Dictionary<string, Slot> slots = new Dictionary<string, Slot>();

        public Slot FindSlot(string slotName)
        {
            if (!slots.TryGetValue(slotName, out Slot slot)) slots[slotName] = slot = new Slot();
            return slot;
        }

        public void SetAttachment(string slotName, string attachmentName) =>
            FindSlot(slotName).Attachment = attachmentName == null ? null : new Attachment(attachmentName);
    }

    public class TrackEntry
    {
        public string Animation;
        public bool Loop;
        public float Alpha = 1f;
        public float TrackTime;
    }

    public class AnimationState
    {
        /// <summary>How long one pass of any animation lasts, in seconds.</summary>
        public const float Duration = 1f;
        public readonly SortedDictionary<int, List<TrackEntry>> tracks = new SortedDictionary<int, List<TrackEntry>>();

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            if (!tracks.TryGetValue(trackIndex, out List<TrackEntry> track)) tracks[trackIndex] = track = new List<TrackEntry>();
            var entry = new TrackEntry { Animation = animationName, Loop = loop };
            track.Add(entry);
            return entry;
        }

        public void ClearTrack(int trackIndex) => tracks.Remove(trackIndex);

        public void Update(float delta)
        {
            foreach (List<TrackEntry> track in tracks.Values)
            {
                if (track.Count == 0) continue;
                TrackEntry current = track[0];
                current.TrackTime += delta;
                if (current.TrackTime >= Duration)
                {
                    if (track.Count > 1 || !current.Loop) track.RemoveAt(0);
                    else current.TrackTime -= Duration;
                }
            }
        }

        public override string ToString() => string.Join(", ", tracks.Values.Where(t => t.Count > 0).Select(t => t[0].Animation));
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : UnityEngine.MonoBehaviour
    {
        public AnimationState state = new AnimationState();
        public Skeleton skeleton = new Skeleton();

        public AnimationState AnimationState => state;
        public Skeleton Skeleton => skeleton;

        private void Update() => state.Update(UnityEngine.Time.deltaTime);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineSlot : Attribute
    {
        public SpineSlot(string startsWith = "", string dataField = "", bool containsBoundingBoxes = false, bool includeNone = true) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAttachment : Attribute
    {
        public SpineAttachment(bool currentSkinOnly = true, bool returnAttachmentPath = false, bool placeholdersOnly = false,
            string slotField = "", string dataField = "", string skinField = "", bool includeNone = true) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAnimation : Attribute
    {
        public SpineAnimation(string startsWith = "", string dataField = "", bool includeNone = true) { }
    }
}
