using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The application component of the scene. Awake builds the services every widget constructor
	/// reads; Start builds the connection, the model and the screen, initializes them and starts
	/// the connection last; each frame runs the model and the screen.
	/// </summary>
	public abstract class PrivotiaApplicationBase : MonoBehaviour
	{
		private GUIAnimationFactory mAnimationFactory;
		private List<IMVCItem> mMVCItems = new List<IMVCItem>();
		private int mInitializedCount;

		public AppMainModel Model { get; protected set; }

		public IAppConfig Config { get; protected set; }

		public AppPlatformTerms NativeTerms { get; protected set; }

		public GameResourceManager ResourceManager { get; protected set; }

		// Inside this class the name hides UnityEngine.Resources; use the full name for that one.
		public AppResources Resources { get; protected set; }

		public IAppMainView View { get; protected set; }

		public IAppMainController Controller { get; protected set; }

		public string Version { get; protected set; }

		/// <summary>
		/// Raised after the terms of the current language are installed, at start and after each
		/// language change.
		/// </summary>
		public event Action TermsLoaded;

		public event Action OnApplicationEnd;

		/// <summary>
		/// A fresh animation for a popup or widget animation info.
		/// </summary>
		public GUIComponentAnimation CreateAnimation(GUIAnimationInfo info)
		{
			return mAnimationFactory.Create(info);
		}

		/// <summary>
		/// Builds what widget constructors read.
		/// </summary>
		public virtual void Awake()
		{
			this.Resources = new AppResources();
			this.ResourceManager = new GameResourceManager(this);
			this.NativeTerms = CreateTermKeys();
			this.Config = new AppConfig();
			this.Version = BuildInfo.BuildId;
			mAnimationFactory = new GUIAnimationFactory(new GUITimedInterpolatorFactory());
		}

		/// <summary>
		/// Builds the connection, view/controller, model and screen; then the models
		/// and views are initialized, and the connection starts last.
		/// </summary>
		public virtual void Start()
		{
			IPlatformConnection connection = CreateConnection();
			// Subscribed before anything else, so the server's configuration is in place when the
			// screen rebuilds its menus on the same event.
			connection.OnInitialized += ConnectionInitialized;
			connection.OnLanguageChanged += LanguageChanged;

			CreateViewAndController();
			this.Model = new AppMainModel(this, connection, this.View, this.Controller);

			CreateScreen();

			this.Model.Initialize();
			InitializeMVCItems();

			// The connection starts with the saved language, BuildInfo.GetLangInfo().
			connection.Initialize();
		}

		protected abstract IPlatformConnection CreateConnection();

		/// <summary>
		/// Sets View and Controller; they may resolve to the screen's widgets lazily.
		/// </summary>
		protected abstract void CreateViewAndController();

		/// <summary>
		/// Builds and loads the screen; its widgets register themselves as MVC items.
		/// </summary>
		protected abstract void CreateScreen();

		protected abstract GameScreenBase CurrentScreen { get; }

		public virtual void Update()
		{
			if (this.Model == null)
			{
				return;
			}
			this.Model.Update();
			// MVC items built after the initialize pass are initialized before their first frame.
			InitializeMVCItems();
			if (this.CurrentScreen != null)
			{
				this.CurrentScreen.Update();
			}
		}

		public virtual void OnGUI()
		{
			if (this.CurrentScreen != null)
			{
				this.CurrentScreen.OnGUI();
			}
		}

		public virtual void OnApplicationPause(bool pause)
		{
			if (this.Model != null)
			{
				this.Model.OnApplicationPause(pause);
			}
		}

		public virtual void OnApplicationQuit()
		{
			if (OnApplicationEnd != null)
			{
				OnApplicationEnd();
			}
			if (this.Model != null)
			{
				this.Model.OnEnd();
			}
		}

		/// <summary>
		/// GUIComponent's constructor and GameScreenBase's constructor call this with themselves
		/// (`game.RegisterMVCItem(this)`): that is how the initialize pass finds every IMVCItem,
		/// including those no panel holds (the platform containers). Each MVC item is initialized
		/// exactly once: by the pass, or, when built after it, before the next frame.
		/// </summary>
		public void RegisterMVCItem(object item)
		{
			IMVCItem mvcItem = item as IMVCItem;
			if (mvcItem != null)
			{
				mMVCItems.Add(mvcItem);
			}
		}

		/// <summary>
		/// Initializes the registered items not yet initialized, in the order they were built.
		/// The indexed loop also reaches items built during the pass (the platform containers
		/// GUIContainerPlatform.Initialize creates).
		/// </summary>
		protected void InitializeMVCItems()
		{
			while (mInitializedCount < mMVCItems.Count)
			{
				IMVCItem item = mMVCItems[mInitializedCount];
				mInitializedCount++;
				item.Initialize();
			}
		}

		/// <summary>
		/// Puts the server's configuration over the defaults, on every (re)initialization.
		/// </summary>
		private void ConnectionInitialized(object sender, EventArgs e)
		{
			ApplyServerConfig(sender as IPlatformConnection);
		}

		/// <summary>
		/// The connection has loaded the terms of its language: they become the term source and
		/// TermsLoaded is raised. The connection raises this before OnInitialized, and the models'
		/// handlers of the same event check the version against the configuration, so the
		/// server's configuration is put in place here already.
		/// </summary>
		private void LanguageChanged(object sender, EventArgs e)
		{
			IPlatformConnection connection = sender as IPlatformConnection;
			if (connection == null)
			{
				return;
			}
			ApplyServerConfig(connection);
			if (connection.Terms == null)
			{
				return;
			}
			this.ResourceManager.LanguageResource = new AppTermsLanguageSource(connection.Terms);
			RaiseTermsLoaded();
		}

		private void ApplyServerConfig(IPlatformConnection connection)
		{
			AppConfig config = this.Config as AppConfig;
			if (config != null && connection != null)
			{
				config.Apply(connection.ServerConfig);
				// Kept for a later start that can't reach the server (the update dialogs read it).
				if (config.NewVersionUrl != null)
				{
					PlayerPrefs.SetString("UpdateUrl", config.NewVersionUrl);
				}
			}
		}

		protected void RaiseTermsLoaded()
		{
			if (TermsLoaded != null)
			{
				TermsLoaded();
			}
		}

		/// <summary>
		/// The term-key table: each term's value is its own name, which is the key the terms from
		/// the server are looked up by.
		/// </summary>
		private static AppPlatformTerms CreateTermKeys()
		{
			AppPlatformTerms terms = new AppPlatformTerms();
			terms.mobileApps = new AppPlatformMobileTerms();
			terms.downloadApp = new AppPlatformDownloadTerms();
			SetKeysToNames(terms.mobileApps);
			SetKeysToNames(terms.downloadApp);
			return terms;
		}

		private static void SetKeysToNames(object table)
		{
			foreach (PropertyInfo property in table.GetType().GetProperties())
			{
				if (property.PropertyType == typeof(string) && property.CanWrite)
				{
					property.SetValue(table, property.Name, null);
				}
			}
		}
	}
}
