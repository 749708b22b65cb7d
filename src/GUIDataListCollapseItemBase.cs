using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// A detail row of a scroll list, closed until its list row is clicked. Opening it shows the
	/// loader and asks for its data (InnerGraphRequest) unless it has them; DataAvailable shows
	/// the content, animated in with the graph's appear animation. Closing animates the content out
	/// and the list waits for that before the row shrinks away. Parent is the list row it details.
	/// </summary>
	public abstract class GUIDataListCollapseItemBase : GUILoadingLayoutPanel, IScrollListCollapseable
	{
		private List<GUIComponent> mAnimated = new List<GUIComponent>();
		private Dictionary<GUIComponent, bool> mVisibleBefore = new Dictionary<GUIComponent, bool>();

		protected GUIDataListCollapseItemBase(PrivotiaApplicationBase app, string name, string layoutName, string backgroundDrawable, bool horizontalStretch, bool verticalStretch)
			: base(app, name, layoutName, backgroundDrawable, horizontalStretch, verticalStretch, false)
		{
			CollapsePositionEnd = true;
		}

		/// <summary>
		/// The list row this row details.
		/// </summary>
		public new GUIDataListItemBase Parent { get; internal set; }

		/// <summary>
		/// True while the row is closed (the list has finished closing it).
		/// </summary>
		public bool CollapsePositionEnd { get; set; }

		public object CollapseData { get; set; }

		/// <summary>
		/// Runs the animation (a new one for each) on the components SetGuiToAnimateList chose.
		/// </summary>
		public void AnimateGui(GUIAnimationInfo animation)
		{
			foreach (GUIComponent component in mAnimated)
			{
				mVisibleBefore[component] = component.Visible;
				component.StartAnimation(Game.CreateAnimation(animation));
			}
		}

		/// <summary>
		/// The row's children added so far, except its background, are the ones AnimateGui moves.
		/// </summary>
		public void SetGuiToAnimateList()
		{
			mAnimated.Clear();
			foreach (GUIComponent child in Children)
			{
				if (child != Background)
				{
					mAnimated.Add(child);
				}
			}
		}

		/// <summary>
		/// Opening: the loader and a data request unless the data are there. Closing: the content
		/// animates out; the list waits the returned seconds before it closes the row.
		/// </summary>
		public virtual float CollapseStart(bool open)
		{
			if (open)
			{
				if (!mIsDataMode)
				{
					EnterLoadingMode(true);
					InnerGraphRequest();
				}
				return 0f;
			}
			if (CollapsePositionEnd)
			{
				return 0f;
			}
			GUIAnimationInfo hide = Game.Resources.GraphApear.PopBackAnimation;
			AnimateGui(hide);
			return hide.Interpolator == null ? 0f : hide.Interpolator.Time;
		}

		/// <summary>
		/// A closed row puts its content back as it was before the closing animation, so it shows
		/// when the row opens again.
		/// </summary>
		public virtual void CollapseEnd(bool open)
		{
			CollapsePositionEnd = !open;
			if (open)
			{
				return;
			}
			foreach (GUIComponent component in mAnimated)
			{
				component.StartAnimation(null);
				component.Transform = UnityEngine.Matrix4x4.identity;
				component.Alpha = 1f;
				bool visible;
				if (mVisibleBefore.TryGetValue(component, out visible))
				{
					component.Visible = visible;
				}
			}
			mVisibleBefore.Clear();
		}

		/// <summary>
		/// The data have come: the loader goes, the content shows and animates in.
		/// </summary>
		public void DataAvailable()
		{
			mIsDataMode = true;
			EnterDataMode(true);
			AnimateGui(Game.Resources.GraphApear.PopAnimation);
		}

		/// <summary>
		/// Asks for the row's data; DataAvailable is called when they come.
		/// </summary>
		protected abstract void InnerGraphRequest();

		protected override void Update()
		{
			// The loader spins while the open row waits for its data.
			mLoadingAnim.Visible = mIsAnimating && !CollapsePositionEnd;
			base.Update();
		}
	}
}
