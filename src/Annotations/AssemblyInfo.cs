using System;

namespace Stoercode.Annotations
{
  public enum AssertionConditionType
  {
    IS_TRUE = 0,
    IS_FALSE = 1,
    IS_NULL = 2,
    IS_NOT_NULL = 3
  }

  [Flags]
  public enum ImplicitUseKindFlags
  {
    Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
    
    /// Only entity marked with attribute considered used.
    Access = 1,

    Assign = 2,

    /// Indirectly instantiated with dependency injection using constructor with fixed signature.
    /// To be used when target is a type. The default constructor is considered as used.
    InstantiatedWithFixedConstructorSignature = 4,

    /// Indirectly instantiated with dependency injection using one constructor.
    /// To be used when target is a type.
    InstantiatedNoFixedConstructorSignature = 8
  }

  /// <summary>
  /// Specify what is considered used implicitly.
  /// </summary>
  [Flags]
  public enum ImplicitUseTargetFlags
  {
    Default = Itself,

    Itself = 1,

    /// Members of entity marked with attribute are considered used.
    Members = 2,

    /// Entity marked with attribute and all its members considered used.
    WithMembers = Itself | Members
  }
  
	/// <summary>
	/// Specify a filter to access collections
	/// </summary>
  [Flags]
  public enum CollectionAccessType
  {
    None = 0,
    Read = 1,
    ModifyExistingContent = 2,
    UpdatedContent = ModifyExistingContent | 4
  }
}
