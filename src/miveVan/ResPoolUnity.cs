/*
 * Keeps one shared pool of loaded asset containers, keyed by the name used to register them, plus
 * an index from each asset's short name to the container that holds it. Containers are filled
 * either with Resources.Load or from a downloaded resource, which may be an asset bundle, a
 * texture or raw bytes. Each container counts references by caller name. When a NORMAL container
 * drops to zero references it joins a delete queue, and proceed frees it after more than five
 * seconds of frame time unless it is referenced again first. fastRelease, fastAllRelease and
 * cleanup skip that wait.
 */
using UnityEngine;
using System.Collections.Generic;
using belmelin;
using System;

namespace miveVan
{
	/// <summary>
	/// All state lives in the static instance returned by getCommonPool, so every caller shares the
	/// same containers and indexes.
	/// </summary>
	public class ResPoolUnity
	{
		/// <summary>
		/// Only NORMAL containers are ever queued for delayed deletion (addDeleteLink and
		/// removeDeleteLink return early otherwise), and cleanup frees only NORMAL ones. Other
		/// types stay until fastRelease or fastAllRelease is called with their type.
		/// </summary>
		public enum PoolType
		{
			UNKNOWN = -1,
			NORMAL = 0,
			GAME_MAIN = 1,
			ALWAYS = 2
		};

		public const int PRI_ALL =	0;
		/// <summary>
		/// PRI_1 through PRI_6 are distinct powers of two, so each takes its own bit, and PRI_ALL
		/// is zero.
		/// </summary>
		public const int PRI_1 =	1;
		public const int PRI_2 =	2;
		public const int PRI_3 =	4;
		public const int PRI_4 =	8;
		public const int PRI_5 =	16;
		public const int PRI_6 =	32;

		/// <summary>
		/// Keyed by the full name passed at registration, which may be a path. m_allResourceNameMap
		/// is keyed by short asset names instead.
		/// </summary>
		private Dictionary<string, ResourceContainer> m_resources = new Dictionary<string, ResourceContainer>();
		/// <summary>
		/// Scratch list for the names to remove after a loop over a dictionary, because a
		/// Dictionary cannot be changed while it is being enumerated.
		/// </summary>
		private	List<string>	m_deleteContainerNameList = new List<string>();
		/// <summary>
		/// The first container registered with a given short name keeps that entry, and later
		/// containers holding an asset with the same short name are not indexed under it.
		/// </summary>
		private	Dictionary<string, ResourceContainer>	m_allResourceNameMap = new Dictionary<string, ResourceContainer>();

		/// <summary>
		/// Containers waiting for delayed deletion, keyed by container name. Entries are added when
		/// a reference count reaches zero and removed when a reference is taken again or the
		/// container is freed.
		/// </summary>
		private	Dictionary<string, ResourceContainer>	m_deleteResources = new Dictionary<string, ResourceContainer>();

		static private ResPoolUnity ms_instance = new ResPoolUnity();
		static public ResPoolUnity getCommonPool()	{	return ms_instance;	}

		//------------------------------
		public int	NumResourceContainers		{	get {	return m_resources.Count;	}	}
		public int	NumAllResourceNames			{	get {	return m_allResourceNameMap.Count;	}	}

		//------------------------------
		public string getResourceNameFromIndex( int index )
		{
			// Out-of-range indexes give an empty string rather than throwing.
			if( index < 0 || index >= m_allResourceNameMap.Count ){	return string.Empty;	}

			// The keys are copied on every call, so a loop over all indexes costs quadratic time.
			// The order follows Dictionary enumeration, so an index only stays valid while the map
			// is unchanged.
			string[] list = new string[ m_allResourceNameMap.Count ];
			m_allResourceNameMap.Keys.CopyTo( list, 0 );
			return list[index];
		}

		//------------------------------
		public ResourceContainer getResourceContainerFromIndex( int index )
		{
			if( index < 0 || index >= m_resources.Count ){	return null;	}

			ResourceContainer[] list = new ResourceContainer[ m_resources.Count ];
			m_resources.Values.CopyTo( list, 0 );
			return list[index];
		}

		//------------------------------
		private string getNameOnly( string name )
		{
			// Keeps the text after the last '/', so "ui/icons/star" gives "star". With no slash,
			// LastIndexOf gives -1, the start becomes 0, and the whole string is returned.
			string onlyName = name.Substring( name.LastIndexOf( '/' ) + 1 );
			return onlyName;
		}

		//------------------------------
		public bool isExistsResource( string name )
		{
			return	m_allResourceNameMap.ContainsKey( name );
		}

		//------------------------------
		public UnityEngine.Object getResource( string name, string refName )
		{
			// The lookup uses the short name, but auto-registration below uses the full name,
			// because Resources.Load needs the path.
			string onlyName = getNameOnly( name );
			if( m_allResourceNameMap.ContainsKey( onlyName ) )
			{
				ResourceContainer resCont = m_allResourceNameMap[onlyName];
				// A cache hit takes one reference for refName before the object is looked up. If
				// the short name is not among the container's assets, findObject logs and returns
				// null, but the reference stays counted.
				resCont.incRefCounter( refName );
				return	resCont.findObject( onlyName, refName );
			}
			// On a miss, the registration call has already taken the reference for refName, so no
			// second increment follows.
			ResourceContainer autoRegister = autoRegistResourceContainer( name, ResPoolUnity.PoolType.NORMAL, refName );
			if( autoRegister == null )
			{
				return null;
			}
			return	autoRegister.findObject( onlyName, refName );
		}

		//------------------------------
		public bool releaseResource( string name, string refName )
		{
			string onlyName = getNameOnly( name );
			if( !m_allResourceNameMap.ContainsKey( onlyName ) ){	return	false;	}

			ResourceContainer resCont = m_allResourceNameMap[onlyName];
			// Dropping the last reference queues the container for delayed deletion through
			// decRefCounter and addDeleteLink. Nothing is freed here.
			resCont.decRefCounter( refName );

			return	true;
		}

		//------------------------------
		public bool addRefCounter( string name, string refName )
		{
			string onlyName = getNameOnly( name );
			if( !m_allResourceNameMap.ContainsKey( onlyName ) ){	return	false;	}

			ResourceContainer resCont = m_allResourceNameMap[onlyName];
			resCont.incRefCounter( refName );

			return	true;
		}

		//------------------------------
		public ResourceContainer getResourceToResourceContainer( string name, string refName )
		{
			string onlyName = getNameOnly( name );
			if( m_allResourceNameMap.ContainsKey( onlyName ) )
			{
				ResourceContainer resCont = m_allResourceNameMap[onlyName];
				resCont.incRefCounter( refName );

				return	resCont;
			}
			ResourceContainer autoRegister = autoRegistResourceContainer( name, ResPoolUnity.PoolType.NORMAL, refName );
			if( autoRegister == null )
			{
				return null;
			}
			return	autoRegister;
		}

		//------------------------------
		public bool	isExistsResourceContiner( string name )
		{
			// Checks container names, not the short asset names used by isExistsResource.
			return	m_resources.ContainsKey( name );
		}

		//------------------------------
		public ResourceContainer getResourceContiner( string name, string refName )
		{
			ResourceContainer resCont = null;
			// A miss tries Resources.Load under this name, and that registration takes the
			// reference itself. A failure is logged and null is returned.
			if( !m_resources.ContainsKey( name ) )
			{
				resCont = autoRegistResourceContainer( name, ResPoolUnity.PoolType.NORMAL, refName );
				if( resCont == null )
				{
					Utilwl3d.log( 4, "ResPoolUnity.getResourceContainer: not found name=" + name + " refName=" + refName );
				}
				return	resCont;
			}
			resCont = m_resources[name];
			resCont.incRefCounter( refName );
			return resCont;
		}

		//------------------------------
		public ResourceContainer registResourceContainer( string name, IDownloadResource dlRes, ResPoolUnity.PoolType poolType, string refName )
		{
			// Registering an existing name only adds a reference, and dlRes is not read.
			if( m_resources.ContainsKey( name ) )
			{
				ResourceContainer cont = m_resources[name];
				cont.incRefCounter( refName );
				return cont;
			}

			ResourceContainer resCont = new ResourceContainer( this, name, poolType );
			// The return value is not checked, so a container whose download could not be read is
			// still registered, with no assets.
			resCont.setDownloadResource( dlRes );

			// The container has copied the assets out of dlRes by this point. Each asset's short
			// name is indexed unless another container already claimed it.
			if( resCont.getLoadedAssets() != null ) {
				foreach( UnityEngine.Object key in resCont.getLoadedAssets() )
				{
					string onlyName = getNameOnly( key.name );
					if( m_allResourceNameMap.ContainsKey( onlyName ) )
					{
					}else{
						m_allResourceNameMap[onlyName] = resCont;			
					}
				}
			}
			
			m_resources[name] = resCont;

			// Registration counts as the caller's first reference, so the caller must pair it with
			// releaseResource or decRefCounter.
			resCont.incRefCounter( refName );

			return resCont;
		}

		//------------------------------
		private ResourceContainer autoRegistResourceContainer( string name, ResPoolUnity.PoolType poolType, string refName )
		{
			if( m_resources.ContainsKey( name ) )
			{
				ResourceContainer cont = m_resources[name];
				cont.incRefCounter( refName );
				return cont;
			}

			ResourceContainer resCont = registResourceContainer( name, poolType, refName );
			if( resCont != null ){	return	resCont;	}
			return	null;
		}

		//------------------------------
		public ResourceContainer registResourceContainer( string name, ResPoolUnity.PoolType poolType, string refName )
		{
			if( m_resources.ContainsKey( name ) )
			{
				ResourceContainer cont = m_resources[name];
				cont.incRefCounter( refName );
				return cont;
			}

			// The container is only added to the pool after the load succeeds, so a failed load
			// leaves no trace apart from the discarded object.
			ResourceContainer resCont = new ResourceContainer( this, name, poolType );
			
			if( !resCont.loadFromResources( name ) )
			{
				return	null;
			}

			if( resCont.getLoadedAssets() != null ) {
				foreach( UnityEngine.Object key in resCont.getLoadedAssets() )
				{
					string onlyName = getNameOnly( key.name );
					if( m_allResourceNameMap.ContainsKey( onlyName ) )
					{
					}else{
						m_allResourceNameMap[onlyName] = resCont;			
					}
				}
			}

			m_resources[name] = resCont;

			resCont.incRefCounter( refName );

			return resCont;
		}

		//------------------------------
		private void releaseResourceContainer( ResourceContainer resCont )
		{
			// Drops this container's short-name index entries, then frees its contents. The caller
			// still has to remove it from m_resources.
			if( resCont == null ){	return;	}

			if( resCont.getLoadedAssets() != null ) {
				foreach( UnityEngine.Object key in resCont.getLoadedAssets() )
				{
					string onlyName = getNameOnly( key.name );
					if( m_allResourceNameMap.ContainsKey( onlyName ) )
					{
						ResourceContainer cont = m_allResourceNameMap[onlyName];
						// Entries are removed only if they point at this container, so names
						// claimed by other containers stay put.
						if( cont == resCont ){
							m_allResourceNameMap.Remove( onlyName );
						}
					}
				}
			}

			resCont.release();
		}
		
		//------------------------------
		public void cleanup()
		{
			// Forces every NORMAL container out, even those still referenced. ALWAYS and GAME_MAIN
			// containers stay.
			fastAllRelease( PoolType.NORMAL, true );
		}
		
		//------------------------------
		public void addDeleteLink( ResourceContainer resCont )
		{
			// Checks run in order: pool type, then already queued, then still referenced. Only an
			// unqueued NORMAL container with zero references is added.
			if( resCont.poolType != PoolType.NORMAL ){	return;	}
			if( m_deleteResources.ContainsKey( resCont.name ) )
			{
				Utilwl3d.log( 4, "addDeleteLink: linked. name=" + resCont.name );
				return;
			}
			
			if( resCont.refCounter != 0 )
			{
				Utilwl3d.log( 4, "addDeleteLink: refCounter != 0. name=" + resCont.name );
				return;
			}
			
			m_deleteResources.Add( resCont.name, resCont );
		}

		//------------------------------
		public void removeDeleteLink( ResourceContainer resCont )
		{
			if( resCont.poolType != PoolType.NORMAL ){	return;	}
			if( !m_deleteResources.ContainsKey( resCont.name ) ){	return;	}
			
			m_deleteResources.Remove( resCont.name );
		}

		//------------------------------
		public void fastRelease( string name )
		{
			// Referenced containers are left alone without a message. A freed container is
			// unqueued first, so proceed cannot free it a second time.
			if( !m_resources.ContainsKey( name ) ){	return;	}
			ResourceContainer resCont = m_resources[name];
			if( resCont.refCounter != 0 )
			{
				return;
			}

			removeDeleteLink( resCont );
			releaseResourceContainer( resCont );

			m_resources.Remove( name );
		}

		//------------------------------
		public void fastAllRelease( PoolType poolType, bool force )
		{
			// With force false, only containers of this type with no references are freed. With
			// force true, referenced ones are freed too and each is logged.
			Utilwl3d.log( 2, "ResPoolUnity.fastAllRelease(" + poolType + ") force=" + force );
			m_deleteContainerNameList.Clear();
			foreach( KeyValuePair<string, ResourceContainer> kv in m_resources )
			{
				ResourceContainer resCont = kv.Value;
				if( resCont.poolType == poolType )
				{
					if( resCont.refCounter == 0 )
					{
						removeDeleteLink( resCont );
						releaseResourceContainer( resCont );
						m_deleteContainerNameList.Add( kv.Key );
					}else if( force ){
						Utilwl3d.log( 4, "fastAllRelease: poolType=" + poolType + " refCounter != 0. name=" + resCont.name );
						removeDeleteLink( resCont );
						releaseResourceContainer( resCont );
						m_deleteContainerNameList.Add( kv.Key );
					}
				}
			}

			if( m_deleteContainerNameList.Count > 0 )
			{
				foreach( string key in m_deleteContainerNameList )
				{
					m_resources.Remove( key );
				}
			}
			m_deleteContainerNameList.Clear();
		}

		//------------------------------
		public void proceed( float oneFrameSpeed )
		{
			// The argument is replaced by Unity's frame delta and capped at one second, so a long
			// stall advances each countdown by at most 1 s. For example, at 60 fps (about 0.0167 s
			// a frame), a container is freed on roughly the 301st frame after it was queued.
			oneFrameSpeed = Time.deltaTime;
			if( oneFrameSpeed > 1.0f ){	oneFrameSpeed = 1.0f;	}

			m_deleteContainerNameList.Clear();
			long curTime = wrap.JavaSystem.currentTimeMillisStatic();
			foreach( KeyValuePair<string, ResourceContainer> kv in m_deleteResources )
			{
				ResourceContainer resCont = kv.Value;
				resCont.addDelElapsedTime( oneFrameSpeed );
				// The test is strictly greater than 5 s, and the countdown resets to zero whenever
				// the reference count rises or falls to zero again.
				if( resCont.delElapsedTime > 5.0f )
				{
					releaseResourceContainer( resCont );
					m_deleteContainerNameList.Add( kv.Key );
				}
			}

			if( m_deleteContainerNameList.Count > 0 )
			{
				// The cleanup happens after the loop because removeDeleteLink changes
				// m_deleteResources, which was being enumerated. The delete-queue key equals the
				// container name, so it also finds the entry in m_resources.
				foreach( string key in m_deleteContainerNameList )
				{
					ResourceContainer resCont = m_resources[key];
					removeDeleteLink( resCont );
					m_resources.Remove( key );
				}
			}
			m_deleteContainerNameList.Clear();
		}

		//------------------------------
		public class TextureResource
		{
			private	string						m_name = string.Empty;
			private Texture						m_texture;
			private	int							m_refCount;
			/// <summary>
			/// A list rather than a set, so one caller name can hold several references, and each
			/// decRefCounter call removes one copy.
			/// </summary>
			private List<string>				m_refNameMap = new List<string>();

			//------------------------------
			public TextureResource( string name, Texture texture )
			{
				m_name = name;
				m_texture = texture;
			}

			//------------------------------
			public void destroy()
			{
				// Remaining references are only logged, and the texture is destroyed anyway.
				if( m_refNameMap.Count > 0 )
				{
					Utilwl3d.log( 4, "ResPoolUnity.TextureResource.destroy: refNameMap.Count != 0. count=" + m_refNameMap.Count + " name=" + m_name );
				}
				if( m_texture != null )
				{
					UnityEngine.Object.Destroy( m_texture );
					m_texture = null;
				}
			}

			//------------------------------
			public string	name			{	get {	return	m_name;	}	}
			public Texture	texture			{	get {	return	m_texture;	}	}
			public	int		refCounter		{	get {	return	m_refCount;	}	}

			//------------------------------
			public void incRefCounter( string name )
			{
				m_refNameMap.Add( name );
				m_refCount++;
			}

			//------------------------------
			public void decRefCounter( string name )
			{
				bool	find = false;
				for( int i=0; i<m_refNameMap.Count; i++ )
				{
					if( m_refNameMap[i].Equals( name ) )
					{
						m_refNameMap.RemoveAt( i );
						find = true;
						break;
					}
				}
				if( !find )
				{
					Utilwl3d.log( 4, "ResPoolUnity.TextureResource.decRefCounter: not found refName. name=" + name + " textureName=" + m_name );
				}

				// The count never goes below zero. It still drops when the caller name was not
				// found in the list.
				if( m_refCount <= 0 ){	return;	}
				m_refCount --;
			}
		}

		//------------------------------
		public class ResourceContainer
		{
			private	string		m_name = string.Empty;

			private ResPoolUnity	m_resPool;
			private PoolType			m_poolType;
			private	IDownloadResource	m_dlRes;
			private	int					m_refCount;
			private	List<string>		m_refNameMap = new List<string>();
			/// <summary>
			/// The tag under which the container holds its own reference on the download while
			/// copying from it.
			/// </summary>
			private	readonly string		REF_NAME = "ResPoolUnity.ResourceContainer";
			/// <summary>
			/// True only for content from Resources.Load. release destroys loaded objects only when
			/// this is false.
			/// </summary>
			private bool				m_localLoaded;
			private	List<UnityEngine.Object>	m_loadedAssets;
			private	byte[]				m_byteArray;
			private TextureResource		m_texRes;
			private	float				m_delElapsedTime = 0;

			//------------------------------
			public ResourceContainer( ResPoolUnity resPool, string name, PoolType poolType )
			{
				m_resPool = resPool;
				m_name = name;
				m_poolType = poolType;
			}

			//------------------------------
			public string	name	{	get {	return	m_name;	}	}
			public PoolType	poolType	{	get {	return	m_poolType;	}	}

			//------------------------------
			public bool loadFromResources( string name )
			{
				// Clears any earlier contents first, so one container never mixes old and new
				// assets.
				release();

				string ext = System.IO.Path.GetExtension( name );
				string dstName = name;
				if( !string.IsNullOrEmpty( ext ) )
				{
					// Resources.Load takes paths without an extension, so "ui/icon.png" becomes
					// "ui/icon". Replace removes every occurrence of the extension text, not only
					// the one at the end.
					dstName = dstName.Replace( ext, string.Empty );
				}

				UnityEngine.Object res = Resources.Load( dstName );
				if( res != null )
				{
					m_loadedAssets = new List<UnityEngine.Object>();
					m_loadedAssets.Add( res );
					m_localLoaded = true;
				}

				return res != null;
			}
			
			//------------------------------
			public bool setDownloadResource( IDownloadResource dlRes )
			{
				release();
				if( dlRes == null )
				{
					return	false;
				}

				m_dlRes = dlRes;
				// This reference keeps the download alive while its contents are read. It is
				// dropped at the end of this method, or by release if the bundle is missing.
				m_dlRes.incRefCounter( REF_NAME );

				if( m_dlRes.isAssetBundle )
				{
					// Both checks are needed: the first catches a plain null, and the second uses
					// Unity's boolean test, which is also false for a destroyed object.
					if( m_dlRes.assetBundle == null || !m_dlRes.assetBundle )
					{
						Utilwl3d.log( 4, "ResPoolUnity.ResourceContainer.setDownloadResource: assetBundle is null! downladID=" + m_dlRes.downloadID );
						release();
						return	false;
					}

					UnityEngine.Object[] objAry = m_dlRes.assetBundle.LoadAllAssets();
					if( objAry != null )
					{
						m_loadedAssets = new List<UnityEngine.Object>();
						foreach( UnityEngine.Object obj in objAry )
						{
							// Only the remaining types are kept. Meshes, transforms, animation
							// clips, materials and shaders are skipped, and text assets are
							// skipped unless their name contains "_mtxt".
							if( obj is UnityEngine.Mesh ){	continue;	}
							else if( obj is UnityEngine.Transform ){	continue;	}
							else if( obj is UnityEngine.AnimationClip ){	continue;	}
							else if( obj is UnityEngine.Material ){	continue;	}
							else if( obj is UnityEngine.Shader ){	continue;	}
							else if( obj is UnityEngine.TextAsset )
							{
								if( !obj.name.Contains( "_mtxt" ) ){	continue;	}
							}

							if( (m_name.Equals( "CM000002" ) || m_name.Equals( "CM000004" ) || m_name.Equals( "CM000007" ) || m_name.Equals( "CM000009" )) &&
								obj is UnityEngine.Texture ){	continue;	}

							m_loadedAssets.Add( obj );
						}
					}
					// After the assets are copied, the download object is disposed with a false
					// argument.
					dlRes.dispose( false, "ResPoolUnity.setDownloadResource" );
				}else{
					// A download that is not a bundle is kept either as a wrapped texture or, when
					// it has no texture, as raw bytes.
					UnityEngine.Texture2D texture = m_dlRes.texture;
					if( texture != null )
					{
						m_texRes = new TextureResource( m_name, texture );
					}else{
						m_byteArray = m_dlRes.getbyte;
					}
				}

				m_dlRes.decRefCounter( REF_NAME );
				m_dlRes.fastReleaseHintFlag = true;
				// The field is cleared after its reference is dropped, so a later release does not
				// decrement the download a second time.
				m_dlRes = null;

				return	true;
			}
			
			//------------------------------
			public void release()
			{
				// A container still in use is logged but freed anyway. fastAllRelease with force
				// relies on this.
				if( refCounter != 0 )
				{
					Utilwl3d.log( 4, "ResPoolUnity.ResourceContainle.release: refCounter != 0! refCounter=" + refCounter + " name=" + m_name + " poolType=" + m_poolType );
				}

				if( m_loadedAssets != null )
				{
					if( !m_localLoaded )
					{
						// Downloaded objects are destroyed immediately with destroying assets
						// allowed. Objects from Resources.Load are only dropped from the list.
						foreach( UnityEngine.Object obj in m_loadedAssets )
						{
							UnityEngine.Object.DestroyImmediate( obj, true );
						}
					}
					m_loadedAssets.Clear();
					m_loadedAssets = null;
					m_localLoaded = false;
				}
				m_byteArray = null;

				if( m_texRes != null )
				{
					m_texRes.destroy();
				}

				if( m_dlRes != null )
				{
					m_dlRes.decRefCounter( REF_NAME );
					m_dlRes = null;
				}
			}

			//------------------------------
			private string getNameOnly( string name )
			{
				string onlyName = name.Substring( name.LastIndexOf( '/' ) + 1 );
				return onlyName;
			}

			//------------------------------
			public UnityEngine.Object findObject( string objName , string from )
			{
				// Does a linear search by exact short name and returns the first match.
				string onlyName = getNameOnly( objName );
				foreach( UnityEngine.Object obj in m_loadedAssets )
				{
					if( obj.name.Equals( onlyName ) )
					{
						return obj;
					}
				}
				Utilwl3d.log( 4, "ResPoolUnity.ResourceContinater.findObject: not found name=" + onlyName + " from=" + from );	
				return null;
			}

			//------------------------------
			public TextureResource getTextureResource( string refName )
			{
				if( m_texRes == null ){	return null;	}
				// The reference is taken on the texture's own counter, not on the container's, so
				// it has to be released through the TextureResource.
				m_texRes.incRefCounter( refName );
				return	m_texRes;
			}

			//------------------------------
			public byte[]		getByteArray()			{	return	m_byteArray;	}
			public List<UnityEngine.Object>	getLoadedAssets()	{	return	m_loadedAssets;	}

			//------------------------------
			public int			refCounter				{	get {	return	m_refCount;	}	}

			//------------------------------
			public void incRefCounter( string name )
			{
				m_refCount ++;
				m_refNameMap.Add( name );
				// Any new reference resets the countdown and takes the container out of the delete
				// queue, which cancels a pending delayed free.
				m_delElapsedTime = 0;
				
				m_resPool.removeDeleteLink( this );
			}

			//------------------------------
			public void decRefCounter( string name )
			{
				bool	find = false;
				for( int i=0; i<m_refNameMap.Count; i++ )
				{
					if( m_refNameMap[i].Equals( name ) )
					{
						m_refNameMap.RemoveAt( i );
						find = true;
						break;
					}
				}
				if( !find )
				{
					Utilwl3d.log( 4, "ResPoolUnity.ResourceContainer.decRefCounter: not found refName. name=" + name + " containerName=" + m_name );
				}

				// An unmatched name is logged but still decrements the count, as long as the count
				// is above zero.
				if( m_refCount <= 0 ){	return;	}

				m_refCount --;
				if( m_refCount == 0 )
				{
					m_delElapsedTime = 0;
					// Reaching exactly zero starts a fresh countdown. addDeleteLink queues the
					// container only if it is NORMAL and not already queued.
					m_resPool.addDeleteLink( this );
				}
			}
		
			//------------------------------
			public float	delElapsedTime	{	get {	return	m_delElapsedTime;	}	}
			public void addDelElapsedTime( float add )
			{
				m_delElapsedTime += add;
			}
		}
	}
}
