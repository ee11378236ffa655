/*
 * Defines the abstract base that every behavior-tree node derives from, plus the shared helpers
 * nodes use while a tree runs. The XmlInclude list registers each concrete node type with
 * XmlSerializer so that lists typed as BehaviorNode can be written and read polymorphically. A
 * node class missing from this list cannot round-trip through XML. Update wraps the subclass's
 * UpdateInternal and records the result. Copy clones through CopyInternal and then restores editor
 * and identity data. The out-object helpers route values through the static
 * BehaviorTree.CurrentTree, which the tree sets just before it updates its nodes.
 */
using System;
using System.ComponentModel;
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// Base node for all nodes of a BehaviorTree
/// </summary>
[Serializable]
[XmlInclude(typeof(SquadTruckDrift))]
[XmlInclude(typeof(CheckEvent))]
[XmlInclude(typeof(SquadSaveUnitPosition))]
[XmlInclude(typeof(SquadUnitMoveToSavedPosition))]
[XmlInclude(typeof(SquadDisableShootAction))]
[XmlInclude(typeof(CheckWalkableForward))]
[XmlInclude(typeof(ActiveOverlayCamera))]
[XmlInclude(typeof(ActiveCinematicModeAction))]
[XmlInclude(typeof(WaitAction))]
[XmlInclude(typeof(SetTargetPoint))]
[XmlInclude(typeof(ThrowBulletFromCannons))]
[XmlInclude(typeof(UseReserveAction))]
[XmlInclude(typeof(TutoWaitRightClic))]
[XmlInclude(typeof(TutoWaitRightLine))]
[XmlInclude(typeof(SquadComputeDistanceToTarget))]
[XmlInclude(typeof(CheckDestinationDistance))]
[XmlInclude(typeof(SquadTurtleReposition))]
[XmlInclude(typeof(SquadTurtleIsTargetInDistanceRange))]
[XmlInclude(typeof(WaitVariableAction))]
[XmlInclude(typeof(TriggerEnableAction))]
[XmlInclude(typeof(StartSubSequence))]
[XmlInclude(typeof(SquadResetTarget))]
[XmlInclude(typeof(DisposeHandAnimation))]
[XmlInclude(typeof(BossIsTargetInDistanceRange))]
[XmlInclude(typeof(BossPhase2))]
[XmlInclude(typeof(SquadIsTargetCloseToWarning))]
[XmlInclude(typeof(TempRoot))]
[XmlInclude(typeof(RandomMultipleTimes))]
[XmlInclude(typeof(LoopFromRoot))]
[XmlInclude(typeof(IsMultipleTimesDone))]
[XmlInclude(typeof(SetLabelText))]
[XmlInclude(typeof(BossIsTargetOutDistanceRange))]
[XmlInclude(typeof(VictoryAction))]
[XmlInclude(typeof(PlayTween))]
[XmlInclude(typeof(SetUI))]
[XmlInclude(typeof(SetInputState))]
[XmlInclude(typeof(ShowGauge))]
[XmlInclude(typeof(VictoryBossAction))]
[XmlInclude(typeof(PauseGame))]
[XmlInclude(typeof(WaitGameplayInitialized))]
[XmlInclude(typeof(SquadInitWarning))]
[XmlInclude(typeof(SetUnitTimer))]
[XmlInclude(typeof(GetUnitTimer))]
[XmlInclude(typeof(StopBehaviorTree))]
[XmlInclude(typeof(RemoveDecors))]
[XmlInclude(typeof(StopEvent))]
[XmlInclude(typeof(ShootRafale))]
[XmlInclude(typeof(IsTargetMyDestination))]
[XmlInclude(typeof(TutoLoginAction))]
[XmlInclude(typeof(SpawnBoss))]
[XmlInclude(typeof(DisplayWarningAction))]
[XmlInclude(typeof(TutoSkip))]
[XmlInclude(typeof(TutoVictoryAction))]
[XmlInclude(typeof(SpawnAction))]
[XmlInclude(typeof(SquadSpecialAction))]
[XmlInclude(typeof(ModifyAnimationSpeed))]
[XmlInclude(typeof(SquadTurtleCheckLifeLine))]
[XmlInclude(typeof(TutoPanic))]
[XmlInclude(typeof(TutoEvent))]
[XmlInclude(typeof(SetPlayerPositionLine))]
[XmlInclude(typeof(RandomCondition))]
[XmlInclude(typeof(SpawnTank))]
[XmlInclude(typeof(WaitForComboAction))]
[XmlInclude(typeof(SquadShootTarget))]
[XmlInclude(typeof(SpawnPrefabs))]
[XmlInclude(typeof(WaitSquadPercentAlive))]
[XmlInclude(typeof(UnitAwayFromPoint))]
[XmlInclude(typeof(SquadMoveToPlayer))]
[XmlInclude(typeof(WaitCanonShootAction))]
[XmlInclude(typeof(PlayEventRepetitive))]
[XmlInclude(typeof(CheckSquadPercentAlive))]
[XmlInclude(typeof(SquadTruckWarn))]
[XmlInclude(typeof(SquadFollowRotate))]
[XmlInclude(typeof(SquadMoveCurrentFormationToTarget))]
[XmlInclude(typeof(SquadMoveTotarget))]
[XmlInclude(typeof(SquadMoveToAreaAction))]
[XmlInclude(typeof(EnableReserve))]
[XmlInclude(typeof(SquadMoveAction))]
[XmlInclude(typeof(SquadLookForTarget))]
[XmlInclude(typeof(SquadIsTargetInArea))]
[XmlInclude(typeof(SquadIsTargetInDistanceRange))]
[XmlInclude(typeof(SquadIsTargetInRange))]
[XmlInclude(typeof(SquadHasTarget))]
[XmlInclude(typeof(SquadTurtleFollowPlayerAction))]
[XmlInclude(typeof(SquadTurtleFollowShootAction))]
[XmlInclude(typeof(RotateToDestination))]
[XmlInclude(typeof(SquadFollowPlayerAction))]
[XmlInclude(typeof(SetVariableAction))]
[XmlInclude(typeof(SetMaxReserveValue))]
[XmlInclude(typeof(SetTexture))]
[XmlInclude(typeof(SetPlayerVulnerability))]
[XmlInclude(typeof(CrazySquadAction))]
[XmlInclude(typeof(SetTeamAction))]
[XmlInclude(typeof(PrepareMoveToDestination))]
[XmlInclude(typeof(SetGameState))]
[XmlInclude(typeof(SetPlayerInfosAction))]
[XmlInclude(typeof(SetCameraTarget))]
[XmlInclude(typeof(SquadSetAIAction))]
[XmlInclude(typeof(EndCapture))]
[XmlInclude(typeof(SetCameraOffset))]
[XmlInclude(typeof(SetHandToWorld))]
[XmlInclude(typeof(RemoveGameobject))]
[XmlInclude(typeof(ResetTreeAction))]
[XmlInclude(typeof(PlayHandAnimation))]
[XmlInclude(typeof(PlayAnimation))]
[XmlInclude(typeof(PlayParalleleBehaviorNode))]
[XmlInclude(typeof(PointPrisonnerEnable))]
[XmlInclude(typeof(PrioritySelector))]
[XmlInclude(typeof(MoveUIHandToUIElement))]
[XmlInclude(typeof(MoveUIHand))]
[XmlInclude(typeof(SpawnShoot))]
[XmlInclude(typeof(PlayEvent))]
[XmlInclude(typeof(SquadTruckManeuver))]
[XmlInclude(typeof(GoAction))]
[XmlInclude(typeof(GeyserWaitAction))]
[XmlInclude(typeof(GatherAllSoldiers))]
[XmlInclude(typeof(KillScriptAction))]
[XmlInclude(typeof(InstantiateAction))]
[XmlInclude(typeof(CheckTargetOrientation))]
[XmlInclude(typeof(ex2dAnimationAction))]
[XmlInclude(typeof(DestroyOwner))]
[XmlInclude(typeof(ThrowBullet))]
[XmlInclude(typeof(SetPlayerPosition))]
[XmlInclude(typeof(EnableGameObjectChildren))]
[XmlInclude(typeof(SquadTruckFollowRotate))]
[XmlInclude(typeof(ExecuteScriptAction))]
[XmlInclude(typeof(CameraShake))]
[XmlInclude(typeof(CameraColliderEnableAction))]
[XmlInclude(typeof(CheckVariableCondition))]
[XmlInclude(typeof(BurstAction))]
[XmlInclude(typeof(BossPrepareShoot))]
[XmlInclude(typeof(CreateUnitAction))]
[XmlInclude(typeof(SquadShowWarning))]
[XmlInclude(typeof(SetState))]
[XmlInclude(typeof(SquadInstantRegroup))]
[XmlInclude(typeof(StopHandAnimation))]
[XmlInclude(typeof(SquadPlayAnimation))]
[XmlInclude(typeof(RepetitiveIndexesRandom))]
[XmlInclude(typeof(BossPlayWheelsLoop))]
[XmlInclude(typeof(PlaySound))]
[XmlInclude(typeof(SquadPlaySound))]
[XmlInclude(typeof(WaitSoldierAround))]
[XmlInclude(typeof(WaitForClic))]
[XmlInclude(typeof(DestroySquad))]
[XmlInclude(typeof(PrepareTruckCanon))]
[XmlInclude(typeof(SquadJump))]
[XmlInclude(typeof(ZoomAction))]
[XmlInclude(typeof(TankMoveAndShoot))]
[XmlInclude(typeof(SquadTurtleShootTarget))]
[XmlInclude(typeof(WaitAllUnitInState))]
[XmlInclude(typeof(SquadTankMoveToTarget))]
[XmlInclude(typeof(CheckState))]
public abstract class BehaviorNode : EntityChild
{
    // Node position in the editor graph; it is serialized with the node, but Browsable(false)
    // hides it from property grids.
    [Browsable(false)]
    public Vector2 EditorPosition;

    // Last result returned by Update, kept for inspection; XmlIgnore keeps this runtime state out
    // of saved scripts.
    [XmlIgnore]
    [Browsable(false)]
    public NodeState CurrentState;

    // Static, so it is shared by every node: BehaviorTree.Update assigns its Owner here before
    // updating children. It is therefore only meaningful while a tree update is in progress, and
    // it refers to whichever tree ran last.
    [Browsable(false)]
    public static object CurrentOwner;

    // Default box size in the editor; subclasses such as PrioritySelector override it.
    [XmlIgnore]
    public virtual Vector2 EditorSize { get { return new Vector2(270, 60); } }

    [XmlIgnore]
    public virtual Color Color { get { return Color.white; } }

    protected BehaviorNode() { }

    // Per-node logic; callers go through Update so that CurrentState always matches the value just
    // returned.
    protected abstract NodeState UpdateInternal();

    // Returns a fresh instance carrying the subclass's own data; Copy fills in the common fields
    // afterwards.
    protected abstract BehaviorNode CopyInternal();

    public NodeState Update()
    {
        CurrentState = UpdateInternal();
        return CurrentState;
    }

    public virtual void Reset() { }

    // Called when a tree loops back to its root. By default it behaves like a full Reset, and
    // subclasses can override it to keep some state across loops.
    internal virtual void LoopFromRoot()
    {
        Reset();
    }

    public virtual void Initialize() { }
    
    // EditorPosition and Guid are copied after Initialize runs, so whatever Initialize does, the
    // copy ends up with the source's position and Guid. Children are copied by each subclass's
    // CopyInternal.
    public BehaviorNode Copy()
    {
        BehaviorNode newNode = CopyInternal();
        newNode.Initialize();
        newNode.EditorPosition = EditorPosition;
        newNode.Guid = Guid;
        return newNode;
    }

    // Walks up chained trees, since a tree started from another tree has that tree as its Owner.
    // Example: if CurrentOwner is tree B, B.Owner is tree A and A.Owner is a unit, the loop
    // returns the unit; if A.Owner were null, it stops and returns A itself. A CurrentOwner that
    // is not a BehaviorTree is returned unchanged.
    protected object GetRootOwner()
    {
        object owner = CurrentOwner;
        while (owner is BehaviorTree && (owner as BehaviorTree).Owner != null)
        {
            owner = (owner as BehaviorTree).Owner;
        }
        return owner;
    }

    // Empties the list stored under this node's NodeDestinationGuid. It does nothing when the node
    // does not implement IOutableBehavior or the destination is null or empty. It reads
    // BehaviorTree.CurrentTree, so it must run during a tree update.
    protected void ClearOutObject()
    {
        IOutableBehavior outable = this as IOutableBehavior;
        if (outable == null) return;
        if (!string.IsNullOrEmpty(outable.NodeDestinationGuid))
            BehaviorTree.CurrentTree.ClearOutObject(outable.NodeDestinationGuid);
    }

    // Appends obj to the list keyed by the destination Guid, with the same guards as
    // ClearOutObject. BehaviorTree forwards the call up its Owner chain, so nested trees share the
    // top tree's store.
    protected void AddOutObject(object obj)
    {
        IOutableBehavior outable = this as IOutableBehavior;
        if (outable == null) return;
        if (!string.IsNullOrEmpty(outable.NodeDestinationGuid))
            BehaviorTree.CurrentTree.AddOutObject(outable.NodeDestinationGuid, obj);
    }
}
