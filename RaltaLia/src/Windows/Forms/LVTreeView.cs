using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using RaltaLia.Localization;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// TreeView RaltaLia 
	/// </summary>
	[ToolboxBitmap( typeof( LVTreeView ), "Resources.LVTreeView.bmp")]
	internal class LVTreeView : TreeView, ITranslatable
	{

		#region Constructeurs

		/// <summary>
		/// Constructor
		/// </summary>
		public LVTreeView() : base()
		{
			//Translation message
			LVLanguage.Translate +=new EventHandler(this.OnTranslate);
		}


		/// <summary>
		/// Constructeur a partir d'un LVTranslatableContent
		/// </summary>
		public LVTreeView(LVTranslatableContent[] paramLVTranslatableContent, TreeNodeCollection paramNodes ) : base()
		{
			// Nodes are built from the contents before subscribing, so the first Translate event
			// sees the complete tree.
			RecursiveCreate(paramLVTranslatableContent, paramNodes);
			LVLanguage.Translate +=new EventHandler(this.OnTranslate);
		}

		#endregion Constructeurs

		#region methodes

		/// <summary>
		/// methode permettant de creer un treeview a partir d'un array de LVTranslatableContent
		/// </summary>
		public void RecursiveCreate(LVTranslatableContent[] paramArray, TreeNodeCollection paramNodes)
		{
			// Nodes are inserted at index i, so with an empty collection they keep the array
			// order. Existing nodes at those indexes are pushed after the new ones.
			SetParents(paramArray);
			for(int i=0; i < paramArray.Length; i++)
			{
				paramNodes.Insert(i, new TreeNode());
				// The resource key is stored in Tag; translation later finds the nodes to
				// translate through Tag. A null Tag marks fixed text that is never retranslated.
				if(paramArray[i].mId != null)
					paramNodes[i].Tag = paramArray[i].mId;
				else
				{
					paramNodes[i].Tag = null;
					paramNodes[i].Text = paramArray[i].mText;
				}
				if(paramArray[i].mLVTranslatableContent != null)
					RecursiveCreate(paramArray[i].mLVTranslatableContent, paramNodes[i].Nodes);
			}
		}

		#endregion methodes

		#region Evenement

		/// <summary>
		/// Evenement lie a la traduction
		/// </summary>
		public void OnTranslate(object paramSender,EventArgs paramEvent)
		{
			// Priority order: the nearest container's manager first, then the form's inherited
			// manager, then the global manager from the event.
			ResourceManager lResourceManager = GetRessManager(this);
			ResourceManager lHeritedResourceManager = GetHeritedRessManager(FindForm());
			if(lResourceManager != null)
				RecursiveTranslate(Nodes, lResourceManager);			
			else
				if(lHeritedResourceManager != null)
				RecursiveTranslate(Nodes, lHeritedResourceManager);

			else
			{
				RecursiveTranslate(Nodes, ((LVTranslateEventArgs)paramEvent).ResourceManager);
				Console.WriteLine("### Aucun parent implementant ITranslatableContainer n'a été trouvé pour l'objet : " + Name);
			}

		}
		protected override void Dispose( bool disposing )
		{
			LVLanguage.Translate -=new EventHandler( this.OnTranslate );
			base.Dispose( disposing );
		}

		/// <summary>
		/// Permet de recuperer le Ressourcemanager dans l'arbre des contg
		/// </summary>
		protected ResourceManager GetRessManager(Control c)
		{
			if(c is RaltaLia.Localization.ITranslatableContainer)
			{
				return((RaltaLia.Localization.ITranslatableContainer)c).GetRessMgr();
			}
            
			if(c.Parent != null)
			{
				return GetRessManager(c.Parent);
			}
            
			return null;
		}


		/// <summary>
		/// 15/02/08 ajout de la gestion de la traduction à partir du heritedelement
		/// Permet de recuperer le Ressourcemanager dans l'arbre des contg
		/// </summary>
		protected ResourceManager GetHeritedRessManager(Control c)
		{
			if(c is RaltaLia.Localization.ITranslatableHeritedContainer)
			{
				return((RaltaLia.Localization.ITranslatableHeritedContainer)c).GetHeritedRessMgr();
			}
            
    
			return null;
		}

		/// <summary>
		/// Sets this tree as Parent on every content at every depth, so each content resolves its
		/// resources through the tree's containers.
		/// </summary>
		protected void SetParents(LVTranslatableContent[] aContents)
		{
			for(int i=0; i <aContents.Length; i++)
			{
				aContents[i].Parent = this;
				if(aContents[i].TranslatableContent != null && aContents[i].TranslatableContent.Length > 0)
					SetParents(aContents[i].TranslatableContent);
			}
		}

		/// <summary>
		/// Every tagged node at every depth is translated with paramRM. A node is looked up again
		/// in the inherited manager only when paramRM gives "", not when it gives null.
		/// </summary>
		private void RecursiveTranslate(TreeNodeCollection paramNodes, ResourceManager paramRM)
		{
			ResourceManager lResourceManager = GetHeritedRessManager(FindForm());
			for(int i=0; i < paramNodes.Count; i++)
			{
				if(paramNodes[i].Tag != null)
				{
					paramNodes[i].Text = paramRM.GetString(paramNodes[i].Tag.ToString());
					if(paramNodes[i].Text == "")
						if(lResourceManager != null)
						paramNodes[i].Text = lResourceManager.GetString(paramNodes[i].Tag.ToString());
				}
				// The same manager is passed to the children, so the whole tree uses one source
				// plus the inherited fallback.
				RecursiveTranslate(paramNodes[i].Nodes, paramRM);
			}
		}
		#endregion Evenement
	}
}
