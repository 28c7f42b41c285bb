/*
 * Keeps named objects in a shared, reference-counted dictionary: register and getResource each
 * record one holder name and raise the count, and each release lowers it. The entry is dropped
 * once a release leaves the count at zero, and destroy empties the pool whatever the counts are.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace belmelin {
public class ObjPool {

  public class ResourceContainer{
    /// <summary>
    /// Holder names, one entry per increment, so a holder that increments twice appears twice and
    /// needs two releases.
    /// </summary>
    private List<string> m_refNameMap = new List<string>();
    private System.Object m_obj;
    private int m_refCount = 0;
    private string m_name = string.Empty;

    public ResourceContainer(string name, System.Object obj){
      m_name = name;
      m_obj = obj;
    }

    public string name{ get{ return m_name; } }
    public System.Object obj{ get{ return m_obj; } }
    public int refCounter{ get{ return m_refCount; } }
    public void incRefCounter(string name){
      ++m_refCount;
      m_refNameMap.Add(name);
    }
    public void decRefCounter(string name){
      bool bFind = false;
      for(int i=0; i<m_refNameMap.Count; ++i){
        if(m_refNameMap[i].Equals(name)){
          m_refNameMap.RemoveAt(i);
          bFind = true;
          break;
        }
      }
      if(!bFind){
        Utilwl3d.log( 4, "ObjPool.ResourceContainer.decRefCounter: not found refName. name="+name+" containerName="+m_name );
      }
      // The count is lowered even when the holder name was not in the list, but it never goes
      // below zero.
      if(m_refCount<=0){ return; }
      --m_refCount;
    }
  }
  
  private static ObjPool ms_instance = new ObjPool();
  public static ObjPool getCommonPool(){ return ms_instance; }
	
  public ObjPool(){}
  
  Dictionary<string, ResourceContainer> m_objects = new Dictionary<string, ResourceContainer>();
  public ResourceContainer register(string name, System.Object obj, string refName){
    if(obj==null){ return null; }
    if(name.Length==0){  return null; }
	// For a name already held, the obj argument is ignored and the first stored object is returned
	// with one more holder counted.
	if(m_objects.ContainsKey(name)){
      ResourceContainer resCont = m_objects[name];
      resCont.incRefCounter(refName);
      return resCont;
    } else {
      ResourceContainer resCont = new ResourceContainer(name, obj);
      resCont.incRefCounter(refName);
      m_objects[name] = resCont;
      return resCont;
    }
  }

  public ResourceContainer getResource(string name, string refName){
	if(m_objects.ContainsKey(name)){
      ResourceContainer resCont = m_objects[name];
      resCont.incRefCounter(refName);
      return resCont;
    }
    return null;
  }

  public bool release(string name, string refName){
    // An unknown name reports true, the same as a release that removed the entry.
    if(!m_objects.ContainsKey(name)){ return true; }
    ResourceContainer resCont = m_objects[name];
    resCont.decRefCounter( refName );
    // False means other holders remain, so the object must stay alive.
    if(0 < resCont.refCounter){ return false; }
    m_objects.Remove(name);
    return true;
  }

  public bool release(ResourceContainer resCont, string refName){
    resCont.decRefCounter( refName );
    if(0 < resCont.refCounter){ return false; }
    m_objects.Remove(resCont.name);
    return true;
  }
  
  public void destroy(){
    foreach(KeyValuePair<string , ResourceContainer> i in m_objects){
      ResourceContainer resCont = i.Value;
      // Entries still here have holders that never released them; their counts are logged before
      // clearing.
      Utilwl3d.log( 3, "ObjPool.destroy: " + i.Key + " refCounter=" + resCont.refCounter );
    }
    m_objects.Clear();
  }

}

}
