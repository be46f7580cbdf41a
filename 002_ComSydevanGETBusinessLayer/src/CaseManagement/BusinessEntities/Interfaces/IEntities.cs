namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities.Interfaces
{
    // The case management entities each implement one of these interfaces through their base
    // entity (BaseEntities/*Base.cs); the entities are referred to through them.

    /// <summary>A case.</summary>
    public interface ICase { }

    /// <summary>An action taken on a case.</summary>
    public interface IAction { }

    /// <summary>A change of a case.</summary>
    public interface IChange { }

    /// <summary>A comment on a case.</summary>
    public interface IComment { }

    /// <summary>A case management function.</summary>
    public interface IFunction { }

    /// <summary>Information attached to a case.</summary>
    public interface IInfo { }

    /// <summary>A link attached to a case.</summary>
    public interface ILink { }

    /// <summary>A mapping of a case.</summary>
    public interface IMapping { }

    /// <summary>A role.</summary>
    public interface IRole { }

    /// <summary>A right given to a role.</summary>
    public interface IRoleRight { }

    /// <summary>A case state.</summary>
    public interface IState { }

    /// <summary>An action allowed in a case state.</summary>
    public interface IStateAction { }
}
