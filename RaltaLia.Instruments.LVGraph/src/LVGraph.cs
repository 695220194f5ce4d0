using System;
using System.Windows.Forms;
using System.Threading;
using RaltaLia;

namespace RaltaLia.Instruments.LVGraph
{
	/// <summary>
	/// Singleton instrument built around a module's form; it is looked up through LVApp by runtime
	/// type, so GetApp works only after a constructor has stored that type.
	/// </summary>
	public class LVGraph:LVApp, IInstrument
	{
		protected LVGraphModule module;

		protected static Type graphType;
		protected LVGraphAppSettings appSettings;

		public LVGraph( LVGraphModule graphModule ) : base()
		{
			mMainForm=graphModule.ModuleForm;
			module=graphModule;
			graphType=GetType();
			mSettings=new LVGraphAppSettings();
            // Closing the main form runs Dispose, which first raises Closing to the host and then
            // unhooks these two handlers.
            mMainForm.Closed += new EventHandler(OnMainFormClosing);
			mMainForm.Load +=new EventHandler(OnMainFormLoading);		

        }

		public override void Dispose()
		{
			//Informer la CPU que l'application est en train de se fermer
			if(Closing!=null)
				Closing(new LVInstrumentEventArgs(this));
						
			//Libérer les abonnés de l'application (CPU dans le cas présent)
			mMainForm.Closed-=new EventHandler(OnMainFormClosing);
			mMainForm.Load -=new EventHandler (OnMainFormLoading);
			module.Dispose();
			base.Dispose();
		}
		
		/// <summary>
		/// Returns null until an LVGraph has been constructed, because graphType is set only there.
		/// </summary>
		public new static LVGraph GetApp()
		{
			if(graphType==null)
				return null;
			else 
				return (LVGraph)LVApp.GetApp(graphType);
		}

		public LVGraphModule Module
		{
			get
			{
				return module;
			}
		}

		//Evenements IInstrument
		public event InstrumentClosingHandler Closing;
		public event InstrumentLoadedHandler Loaded;		
		public event InstrumentAskingHandler AskingData;
		
		//MEMBRES QUI ABONNENT
		public void OnSettingsChanged(object sender, EventArgs e)
		{
		}

	
		//METHODES CONCRETES AUXQUELLES LE CPU PEUT ACCEDER GRACE A IINSTRUMENT
		//Remarque: Les appels aux méthodes concrètes devront être protégés par des verrous
		//si une interruption de l'instrument peut occasionner un appel à la même méthode
		//quand cet événement est définit.

		public void run()
		{
			// Blocks the calling thread in a message loop until the main form closes.
			Application.Run(mMainForm);
		}

		//Demande d'information
		public void AskData()
		{
			if(AskingData!=null) AskingData(new LVInstrumentEventArgs(this));
		}


		//Evènements de mainForm
		
		private void OnMainFormLoading(object sender, EventArgs e)
		{
			//On attend un max de 5s que les abonnés s'initialisent, auquel 
			//cas l'evenement Loaded n'est pas initialisé.
			for(int i=0;Loaded==null && i<50;i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(100);
			}
			
			if(Loaded!=null)
				Loaded(new LVInstrumentEventArgs(this));

		}


		private void OnMainFormClosing(object sender, EventArgs e)
		{
			this.Dispose();
		}

	}
}
