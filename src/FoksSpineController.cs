/*
 * Drives a Spine fox skeleton from named conditions. Start registers each ConditionFoks in a
 * static dictionary keyed by its Condition and queues the idle animation. Each physics step,
 * CheckingSlots swaps slot attachments according to those conditions. When shouldCheck is set,
 * CheckingAnimations also queues timed blink, hunger and other animations, returning to idle
 * afterward. CheckingClothes applies clothing attachments saved in PlayerPrefs under each slot's
 * name whenever the component is enabled.
 */
using Spine.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FoksSpineController : MonoBehaviour
{
	[Serializable]
	public class FoksSlot
	{
		[SpineSlot("", "", false, true)]
		public string slot;

		[SpineAttachment(true, false, false, "", "", "", true)]
		public string attachment;

		public Condition[] conditions;

		/// <summary>
		/// Logical OR over the listed conditions: true as soon as one passes, false for an empty
		/// array. Every listed condition must already be registered in conditionsDictionary, or the
		/// dictionary indexer throws KeyNotFoundException.
		/// </summary>
		public bool CheckConditions()
		{
			for (int i = 0; i < conditions.Length; i++)
			{
				if (conditionsDictionary[conditions[i]].CheckAllParameters())
				{
					return true;
				}
			}
			return false;
		}
	}

	[Serializable]
	public class FoksAnimation
	{
		[SpineAnimation("", "", true)]
		public string animation;

		public Condition[] conditions;

		/// <summary>
		/// Applied as the queued TrackEntry's Alpha, which controls how strongly this track mixes
		/// over lower tracks.
		/// </summary>
		[Range(0f, 1f)]
		public float alpha;

		public bool looping;

		[HideInInspector]
		public bool playing;

		public int trackNumber;

		public float pauseStart;

		public float pauseDuration;

		/// <summary>
		/// Counts up while waiting. The animation fires once the timer reaches pauseStart +
		/// pauseDuration and is then reset to pauseStart, so later repeats come every
		/// pauseDuration.
		/// </summary>
		public float pauseTimer;

		public bool CheckConditions()
		{
			for (int i = 0; i < conditions.Length; i++)
			{
				if (conditionsDictionary[conditions[i]].CheckAllParameters())
				{
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Static, so it is shared by every controller instance and survives scene loads. If two
	/// entries use the same Condition, the first one registered stays.
	/// </summary>
	public static Dictionary<Condition, ConditionFoks> conditionsDictionary = new Dictionary<Condition, ConditionFoks>();

	public SkeletonAnimation foksSkeleton;

	public ConditionFoks[] foksConditions;

	public FoksSlot defaultFoksSlot;

	public FoksSlot tiredFoksSlot;

	public FoksSlot[] foksSlots;

	public FoksAnimation blinkingAnimation;

	public FoksAnimation hungryAnimation;

	public FoksAnimation idleAnimation;

	public FoksAnimation[] foksAnimations;

	public bool shouldCheck;

	[SpineSlot("", "", false, true)]
	public string[] clothesSlots;

	private void Start()
	{
		for (int i = 0; i < foksConditions.Length; i++)
		{
			if (!conditionsDictionary.ContainsKey(foksConditions[i].condition))
			{
				conditionsDictionary.Add(foksConditions[i].condition, foksConditions[i]);
			}
		}
		// Queues idle at delay 0 so the fox has an animation from its first frame.
		foksSkeleton.state.AddAnimation(idleAnimation.trackNumber, idleAnimation.animation, idleAnimation.looping, 0f).Alpha = idleAnimation.alpha;
	}

	private void OnEnable()
	{
		CheckingClothes();
	}

	/// <summary>
	/// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the animation timers
	/// advance by physics steps.
	/// </summary>
	private void FixedUpdate()
	{
		CheckingSlots();
		if (shouldCheck)
		{
			CheckingAnimations();
		}
	}

	public void CheckingSlots()
	{
		// With shouldCheck off, only the default attachment is applied and the optional slots keep
		// whatever they last held.
		if (shouldCheck)
		{
			if (defaultFoksSlot.CheckConditions())
			{
				foksSkeleton.Skeleton.SetAttachment(defaultFoksSlot.slot, defaultFoksSlot.attachment);
			}
			else
			{
				foksSkeleton.Skeleton.SetAttachment(tiredFoksSlot.slot, tiredFoksSlot.attachment);
			}
			for (int i = 0; i < foksSlots.Length; i++)
			{
				if (foksSlots[i].CheckConditions())
				{
					foksSkeleton.Skeleton.SetAttachment(foksSlots[i].slot, foksSlots[i].attachment);
				}
				else
				{
					// Clearing the attachment hides this slot's part while its conditions fail.
					foksSkeleton.Skeleton.FindSlot(foksSlots[i].slot).Attachment = null;
				}
			}
		}
		else
		{
			foksSkeleton.Skeleton.SetAttachment(defaultFoksSlot.slot, defaultFoksSlot.attachment);
		}
	}

	public void CheckingAnimations()
	{
		blinkingAnimation.pauseTimer += Time.deltaTime;
		// Example: with pauseStart 2 and pauseDuration 3, a timer starting at 0 first fires at 5
		// s. After the reset to 2, it fires every 3 s. Because the timer keeps counting while
		// conditions fail, it fires on the first step they pass.
		if (blinkingAnimation.pauseTimer >= blinkingAnimation.pauseDuration + blinkingAnimation.pauseStart && blinkingAnimation.CheckConditions())
		{
			foksSkeleton.state.AddAnimation(blinkingAnimation.trackNumber, blinkingAnimation.animation, blinkingAnimation.looping, 0f).Alpha = blinkingAnimation.alpha;
			blinkingAnimation.pauseTimer = blinkingAnimation.pauseStart;
		}
		hungryAnimation.pauseTimer += Time.deltaTime;
		if (hungryAnimation.pauseTimer >= hungryAnimation.pauseDuration + hungryAnimation.pauseStart && hungryAnimation.CheckConditions())
		{
			foksSkeleton.state.AddAnimation(hungryAnimation.trackNumber, hungryAnimation.animation, hungryAnimation.looping, 0f).Alpha = hungryAnimation.alpha;
			hungryAnimation.pauseTimer = hungryAnimation.pauseStart;
		}
		for (int i = 0; i < foksAnimations.Length; i++)
		{
			// These timers only advance while the state's text form contains the idle animation
			// name. After playing, idle is queued again behind the animation so the fox returns to
			// it.
			if (foksAnimations[i].CheckConditions() && foksSkeleton.AnimationState.ToString().Contains("animation_fox_idle"))
			{
				foksAnimations[i].pauseTimer += Time.deltaTime;
				if (foksAnimations[i].pauseTimer >= foksAnimations[i].pauseDuration + foksAnimations[i].pauseStart)
				{
					foksAnimations[i].playing = true;
					foksSkeleton.state.AddAnimation(foksAnimations[i].trackNumber, foksAnimations[i].animation, foksAnimations[i].looping, 0f).Alpha = foksAnimations[i].alpha;
					foksAnimations[i].pauseTimer = foksAnimations[i].pauseStart;
					foksSkeleton.state.AddAnimation(idleAnimation.trackNumber, idleAnimation.animation, idleAnimation.looping, 0f).Alpha = idleAnimation.alpha;
				}
			}
			else if (!foksAnimations[i].CheckConditions() && foksAnimations[i].playing)
			{
				foksAnimations[i].playing = false;
				foksSkeleton.state.ClearTrack(foksAnimations[i].trackNumber);
				foksSkeleton.state.AddAnimation(idleAnimation.trackNumber, idleAnimation.animation, idleAnimation.looping, 0f).Alpha = idleAnimation.alpha;
			}
		}
	}

	public void CheckingClothes()
	{
		foreach (string clothesSlot in clothesSlots)
		{
			// A missing key and a stored "none" both count as no clothing and clear the slot.
			if (PlayerPrefs.GetString(clothesSlot, "none") != "none")
			{
				foksSkeleton.Skeleton.SetAttachment(clothesSlot, PlayerPrefs.GetString(clothesSlot));
			}
			else
			{
				foksSkeleton.Skeleton.FindSlot(clothesSlot).Attachment = null;
			}
		}
	}
}
