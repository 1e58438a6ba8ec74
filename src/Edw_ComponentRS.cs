/*
 * Edw_ComponentRS holds the state of one component node behind IEdw_Component: an ID, a subtype, a
 * name, child IDs and child objects, display flags, and parent and root IDs. The constructor fixes
 * the ID and subtype and sets defaults. Callers then fill in name, children, reference property
 * and model base name through setters. Parent, root, full path and config ref name have no setter,
 * so they keep their constructor or default values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using IEdw;

// Class Edw_ComponentRS

public class Edw_ComponentRS : IEdw_Component
{
  // Member(s)
  // Edw_ComponentRS::mID
  private long mID;
  // Edw_ComponentRS::mChildIDs
  private List<long> mChildIDs;
  // Edw_ComponentRS::mChildren
  private List<IEdw_Component> mChildren;
  // Edw_ComponentRS::mName
  private string mName;
  // Edw_ComponentRS::mVisibility
  private bool mVisibility;
  // Edw_ComponentRS::mDefaultVisibility
  private bool mDefaultVisibility;
  // Edw_ComponentRS::mTranslucency
  private bool mTranslucency;
  // Edw_ComponentRS::mIsExpanded
  private bool mIsExpanded;
  // Edw_ComponentRS::mParentID
  private long mParentID;
  // Edw_ComponentRS::mRootComponentID
  private long mRootComponentID;
  // Edw_ComponentRS::mModelBaseName
  private string mModelBaseName;
  // Edw_ComponentRS::mComponentFullPath
  private string mComponentFullPath;
  // Edw_ComponentRS::mComponentConfigRefName
  private string mComponentConfigRefName;
  // Edw_ComponentRS::mComponentRefProperty
  private string mComponentRefProperty;
  // Edw_ComponentRS::mNodeSubType
  private int mNodeSubType;

  // Constructor(s)

  // Edw_ComponentRS::Edw_ComponentRS

  public Edw_ComponentRS(long ID, int Type)
  {
    // Only the ID and the subtype come from the caller; every other field starts from the defaults
    // set below or the language default (null).
    this.mID = ID;
    this.mVisibility = true;
    // The default visibility has no setter, so this true is what DefaultVisibility reports for the
    // object's whole life.
    this.mDefaultVisibility = true;
    this.mTranslucency = false;
    this.mIsExpanded = false;
    // -1 stands for "no parent/root known". Both fields are private and never reassigned here, so
    // ParentID and RootComponentID always return -1.
    this.mParentID = -1;
    this.mRootComponentID = -1;
    this.mNodeSubType = Type;
  }

  // Properties

  // Edw_ComponentRS::get_ID

  public virtual long ID
  {
    get
    {
      return this.mID;
    }
  }
  // Edw_ComponentRS::get_NodeSubType

  public virtual int NodeSubType
  {
    get
    {
      return this.mNodeSubType;
    }
  }
  // Edw_ComponentRS::get_ChildIDs

  public virtual List<long> ChildIDs
  {
    get
    {
      // Returns the stored list itself, not a copy, so a caller's changes show up in this
      // component. It stays null until the setter runs.
      return this.mChildIDs;
    }
    set
    {
      // Keeps the caller's list by reference. Nothing checks it against Children, so the two lists
      // can fall out of step.
      this.mChildIDs = value;
    }
  }
  // Edw_ComponentRS::get_Name

  public virtual string Name
  {
    get
    {
      return this.mName;
    }
    set
    {
      this.mName = value;
    }
  }
  // Edw_ComponentRS::get_CompRefProperty

  public virtual string CompRefProperty
  {
    get
    {
      return this.mComponentRefProperty;
    }
    set
    {
      this.mComponentRefProperty = value;
    }
  }
  // Edw_ComponentRS::get_Visibility

  public virtual bool Visibility
  {
    // U1 marshals the bool as a single byte across the COM/native boundary instead of the default
    // four-byte form.
    [return: MarshalAs(UnmanagedType.U1)]
    get
    {
      return this.mVisibility;
    }
    [param: MarshalAs(UnmanagedType.U1)]
    set
    {
      this.mVisibility = value;
    }
  }
  // Edw_ComponentRS::get_IsSpeedPakNode

  public virtual bool IsSpeedPakNode
  {
    [return: MarshalAs(UnmanagedType.U1)]
    get
    {

      {
        // Fixed at false for this type; there is no backing field.
        return false;
      }
    }
  }
  // Edw_ComponentRS::get_IsSingleConfig

  public virtual bool IsSingleConfig
  {
    [return: MarshalAs(UnmanagedType.U1)]
    get
    {

      {
        // Fixed at false, like IsSpeedPakNode.
        return false;
      }
    }
  }
  // Edw_ComponentRS::get_Translucency

  public virtual bool Translucency
  {
    [return: MarshalAs(UnmanagedType.U1)]
    get
    {
      return this.mTranslucency;
    }
    [param: MarshalAs(UnmanagedType.U1)]
    set
    {
      this.mTranslucency = value;
    }
  }
  // Edw_ComponentRS::get_IsExpanded

  public virtual bool IsExpanded
  {
    [return: MarshalAs(UnmanagedType.U1)]
    get
    {
      return this.mIsExpanded;
    }
    [param: MarshalAs(UnmanagedType.U1)]
    set
    {
      this.mIsExpanded = value;
    }
  }
  // Edw_ComponentRS::get_ParentID

  public virtual long ParentID
  {
    get
    {
      return this.mParentID;
    }
  }
  // Edw_ComponentRS::get_RootComponentID

  public virtual long RootComponentID
  {
    get
    {
      return this.mRootComponentID;
    }
  }
  // Edw_ComponentRS::get_ModelBaseName

  public virtual string ModelBaseName
  {
    get
    {
      return this.mModelBaseName;
    }
    set
    {
      this.mModelBaseName = value;
    }
  }
  // Edw_ComponentRS::get_ComponentFullPath

  public virtual string ComponentFullPath
  {
    get
    {
      // mComponentFullPath is never assigned in this class, so this returns null.
      return this.mComponentFullPath;
    }
  }
  // Edw_ComponentRS::get_ComponentConfigRefName

  public virtual string ComponentConfigRefName
  {
    get
    {
      // mComponentConfigRefName is never assigned in this class, so this returns null.
      return this.mComponentConfigRefName;
    }
  }
  // Edw_ComponentRS::get_Children

  public virtual List<IEdw_Component> Children
  {
    get
    {
      // Children is stored separately from ChildIDs. Code that sets one should also keep the other
      // in step.
      return this.mChildren;
    }
    set
    {
      this.mChildren = value;
    }
  }
  // Edw_ComponentRS::get_DefaultVisibility

  public virtual bool DefaultVisibility
  {
    [return: MarshalAs(UnmanagedType.U1)]
    get
    {
      return this.mDefaultVisibility;
    }
  }
}
