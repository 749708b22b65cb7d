/*
 * Base for an asset fed by the live streamer. OnStart registers the asset with its manager, which
 * returns the shared rate source and then pushes each new tick into AddPoint; ticks are queued and
 * tracked for a running min and max. Nothing queued is raised until ApplyHistory has delivered the
 * past points, after which Update drains the queue a few points per frame. OnEnd, or the
 * finalizer, drops subscribers and unregisters.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace AssemblyCSharp
{
    public abstract class GameStreamingAsset : GameAssetData
    {
        GameStreamingAssetManager mManager;
        decimal? mCurrentRate;
        decimal? mPrevRate;
        /// <summary>
        /// Set by OnStart to the manager's track for this asset; CurrentRate reads through it, so
        /// the rate is null before OnStart or when there is no manager.
        /// </summary>
        protected ICurrentRate mRateUpdated { get; private set; }
        bool mStarted;
        bool mSigned;

        public string TagName { get; protected set; }

        public PrivotiaApplicationBase Game
        { 
			get
            {
                return  mManager.Game;
            }
        }

        public override decimal? CurrentRate
        {
             
			get
            {
                if (mRateUpdated == null)
                    return null;
                return mRateUpdated.CurrentRate;
            }
        }

        /// <summary>
        /// Direction of the last tick: 1 up, -1 down, 0 flat or no tick yet. The first live point
        /// leaves mPrevRate null.
        /// </summary>
        public int GetLastRateStatus()
        {
            if (mPrevRate == null)
                return 0;
            if (mPrevRate.Value < mCurrentRate)
                return 1;
            else if (mPrevRate.Value > mCurrentRate)
                return -1;
            return 0;

        }

        public GameStreamingAsset()
        {
            mManager = null;
        }

        public GameStreamingAsset(GameStreamingAssetManager manager)
        {
            this.mManager = manager;
        }

        ~GameStreamingAsset()
        {
            if (mSigned)
                OnEnd();
        }

        public override void ApplyHistory(List<GraphPoint> history)
        {
            if(history != null)
            {
                GraphPoint point;
                // The first queued live point is taken before the history is raised, so live ticks
                // that arrived while the history request was out follow the older history points.
                bool validPoint = mAcummilted.TryDequeue(out point);
                for(int i=0; i<history.Count;i++)
                {
                    GraphPoint newpoint = history[i];
                    
                    DoMinMax(newpoint.Rate);

                    Raise(newpoint);

                }

                if(validPoint)//add accumulited
                {
                    do
                    {
                        // The do-while raises the point already taken, then keeps draining until
                        // the queue is empty.
                        Raise(point);
                    }
                    while(mAcummilted.TryDequeue(out point));
                }
            }
            // Set even for a null history, which lets Update begin delivering.
            mStarted = true;
        }
          
		public override void OnStart()
        {
             
			base.OnStart();

             
			if (mManager != null)
             
			{
                mSigned = true;
                mRateUpdated = mManager.AddListener(this);
            }
        }

        public void AddPoint(decimal rate, DateTime t)
        {
            // Ticks are ignored until OnStart has registered this asset, and again after OnEnd.
            if (!mSigned)
                return;

             
			mPrevRate = mCurrentRate;
             
			mCurrentRate = rate;
            DoMinMax(rate);
            // Queued, not raised: listeners hear of it only from Update or ApplyHistory.
            mAcummilted.Enqueue(new GraphPoint(rate, t));

             
        }

        private void Raise(GraphPoint point)
        {
            RaiseUpdate(new AssetChangeEventArgs(point.Time, point.Rate));

        }

        private float mMinValue = float.PositiveInfinity;
        private float mMaxValue = float.NegativeInfinity;

        /// <summary>
        /// Widens the range through float, e.g. rates 1.2 then 1.5 give min 1.2 and max 1.5.
        /// </summary>
        private void DoMinMax(decimal rate)
        {
            if ((float)rate < mMinValue)
                mMinValue = (float)rate;
            if ((float)rate > mMaxValue)
                mMaxValue = (float)rate;
        }

        public override void OnEnd()
        {   
			if (mSigned)
            {
                clearRaiseUpdate();
                if (mManager != null)
                {
                    mManager.RemoveListener(this);
                }
            }
            // Cleared in every case, so a second OnEnd or the finalizer does nothing more.
            mSigned = false;

        }

        ConcurrentQueue<GraphPoint> mAcummilted = new ConcurrentQueue<GraphPoint>();

        /// <summary>
        /// Delivers at most 11 queued points per call, because limit goes from 10 to -1. The rest
        /// wait for the next frame. Until the history is applied nothing is delivered, so
        /// ApplyHistory raises the queued points after it.
        /// </summary>
        public override void Update()
        {
            if (!mStarted)
                return;
            int limit = 10;//hold 
            while (mAcummilted.Count> 0)
            {
                GraphPoint point;
                if (!mAcummilted.TryDequeue(out point))
                    break;
                RaiseUpdate(new AssetChangeEventArgs(point.Time, point.Rate));
                limit--;
                if (limit < 0)
                    break;

            }
        }
         
		public override bool IsReady
        {
             
			get
            {
                if (float.IsInfinity(mMinValue) || float.IsInfinity(mMaxValue))
                    return false;
                // One value, or only equal values, leave min and max within 0.00001 of each other,
                // so the range is not ready: a single rate 1.2 gives IsRangeSet true but IsReady
                // false.
                if ( Mathf.Abs(mMinValue - mMaxValue) < 0.00001f)
                    return false;
                return true;
            }
        }

        public override float MinValue
        {
             
			get
            {
                 
				// Reports 0 until a first rate has been seen.
				if (float.IsInfinity(mMinValue))
                    return 0;

                return mMinValue; 
			}
        } 
		public override float MaxValue
        {
             
			get
            {
                if (float.IsInfinity(mMaxValue))
                    return 0;
                return mMaxValue;
            }
        }

        public override bool IsRangeSet
        {
            get
            {
                if (float.IsInfinity(mMaxValue) || float.IsInfinity(mMinValue))
                    return false;
                return true;
            }
        }
         public abstract GameStreamingAsset CreateClone(GameStreamingAssetManager manager);
    }
}
