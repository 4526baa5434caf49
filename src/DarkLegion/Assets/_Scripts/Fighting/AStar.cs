/*
 * Finds grid paths for a fighting unit using A* search over the scene's shared path grid, and
 * returns the result as a list of world positions. GetPath picks the air or ground variant from
 * the unit's attack data. Both variants run the same loop: expand the current cell's neighbours,
 * push them onto a static 1-based binary min-heap ordered by F, and pop the cheapest, until the
 * target cell is reached or the heap empties. The grid is not cleared between searches; each
 * search takes a new static RecyclePathID, and a cell's flags and costs count only when its
 * CurPathID matches that ID. Before the loop, cells under other units get cost multipliers and the
 * target building's footprint has its building block cleared; the block is set again when the loop
 * ends.
 */
using Common.Base;
using System;
using System.Collections.Generic;
using UnityEngine;

public class AStar : MonoBehaviour {
    /// <summary>
    /// Taken from the same GameObject in Awake; GetPath reads the air flag from it, and
    /// SetRoleGridCost reads the current target from it.
    /// </summary>
    private FightObject mFightObjectComponent;

    /// <summary>
    /// Scene-wide grid fetched in Awake. Its cell map is shared by every AStar, so one search's
    /// per-cell state stays in the map until a later search's ID makes it stale.
    /// </summary>
    private GridPlane PlaneGrid;

    /// <summary>
    /// Stays (-1,-1) until a search sets it. SetAreaCost compares against it so the moving unit's
    /// own cell never gets a crowd cost.
    /// </summary>
    private GridIndex BeginGrid = new GridIndex(-1, -1);
    private GridIndex TargetGrid = new GridIndex(-1, -1);

    /// <summary>
    /// Cell being expanded. Only XIndex and ZIndex are set at the start; afterwards it holds
    /// whatever RemoveFromOpenList returned. After a successful search it is the target, and Trace
    /// starts from it.
    /// </summary>
    private GridNode CurGrid = new GridNode();

    /// <summary>
    /// Fixed heap capacity. Slot 0 is never used, so one fewer entry fits.
    /// </summary>
    private static int OpenListLenth = 15680;
    /// <summary>
    /// Static, so every AStar instance shares one heap array. Searches must not overlap, and
    /// InitOpenList must fill it before the first search.
    /// </summary>
    private static GridNode[] OpenList;
    /// <summary>
    /// One past the last used heap slot. A value of 1 means the heap is empty, and each search
    /// resets it to 1.
    /// </summary>
    private int NumberOfItems;

    /// <summary>
    /// Search generation shared by all instances. A cell whose CurPathID differs from it is treated
    /// as untouched in the current search, whatever flags it still carries.
    /// </summary>
    private static int RecyclePathID = 1;

    void Awake() {
        mFightObjectComponent = gameObject.GetComponent<FightObject>();
        PlaneGrid = Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneGridPlane();
    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Allocates the shared heap and fills every slot with a node, so later reads of unused slots
    /// never hit null.
    /// </summary>
    public static void InitOpenList() {
        OpenList = new GridNode[OpenListLenth];
        for (int i = 0; i < OpenListLenth; i++) {
            OpenList[i] = new GridNode();
        }
    }

    /// <summary>
    /// Sift-up insert into the 1-based min-heap: parent of slot k is k/2. With F values 30 at slot
    /// 1 and 50 at slot 2, inserting F=20 at slot 3 swaps it with slot 1 (3/2=1), making it the
    /// root.
    /// </summary>
    void AddToOpenList(GridNode TempGrid) {
        // When the array is full, the new node overwrites the last slot instead of growing the
        // array.
        if (NumberOfItems == OpenList.Length) {
            NumberOfItems--;
        }

        OpenList[NumberOfItems] = TempGrid;
        int Child = NumberOfItems;
        int TempGridF = TempGrid.F;
        int Parent;
        // Uses <=, so a node with an F equal to its parent's still moves above it; the newest of
        // equal-cost nodes rises toward the root.
        while (Child != 1) {
            Parent = Child / 2;
            if (TempGridF <= OpenList[Parent].F) {
                OpenList[Child] = OpenList[Parent];
                OpenList[Parent] = TempGrid;
                Child = Parent;
            } else {
                break;
            }
        }

        // A cell whose G improves is pushed again without its earlier entry being removed, so the
        // heap can hold several entries for the same cell.
        NumberOfItems++;
    }

    /// <summary>
    /// Pops the root (lowest F) and sifts the last entry down from slot 1, each time swapping with
    /// the child that has the smaller F. The caller must make sure NumberOfItems is above 1 before
    /// calling.
    /// </summary>
    public GridNode RemoveFromOpenList() {
        NumberOfItems--;

        GridNode FirstItem = OpenList[1];
        OpenList[1] = OpenList[NumberOfItems];

        int Parent = 1;
        int Child = 1;
        do {
            Child = Parent;
            int Child2x = Child * 2;
            // When both children exist, Parent ends up at the smaller one. The >= comparisons let
            // a tie move the node downward.
            if (Child2x + 1 <= NumberOfItems) {
                if (OpenList[Child].F >= OpenList[Child2x].F) {
                    Parent = Child2x;
                }
                if (OpenList[Parent].F >= OpenList[Child2x + 1].F) {
                    Parent = Child2x + 1;
                }
            } else if ((Child2x) <= NumberOfItems) {
                if (OpenList[Child].F >= OpenList[Child2x].F) {
                    Parent = Child2x;
                }
            }

            if (Child != Parent) {
                GridNode TempGrid = OpenList[Child];
                OpenList[Child] = OpenList[Parent];
                OpenList[Parent] = TempGrid;
            }
        } while (Child != Parent);

        return FirstItem;
    }

    /// <summary>
    /// Visits the neighbours of an air unit's cell: straight steps cost 10 and diagonal steps 14.
    /// The nested checks on X-1, Z+1, X+1 and Z-1 choose which cells to visit. No neighbour is
    /// skipped for being under a building.
    /// </summary>
    void IterationNeighbourForAirObject(GridNode Grid) {
        if (Grid.XIndex - 1 >= 0) {
            ProcessGridFoAirObject(ref PlaneGrid.GetGridMap()[Grid.XIndex - 1][Grid.ZIndex], 10);
            if (Grid.ZIndex + 1 < GridPlane.GetZGridCountForPath()) {
                ProcessGridFoAirObject(ref PlaneGrid.GetGridMap()[Grid.XIndex][Grid.ZIndex + 1], 10);
                ProcessGridFoAirObject(ref PlaneGrid.GetGridMap()[Grid.XIndex - 1][Grid.ZIndex + 1], 14);

                if (Grid.XIndex + 1 < GridPlane.GetXGridCountForPath()) {
                    ProcessGridFoAirObject(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex], 10);
                    ProcessGridFoAirObject(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex + 1], 14);
                    
                    if (Grid.ZIndex - 1 >= 0) {
                        ProcessGridFoAirObject(ref PlaneGrid.GetGridMap()[Grid.XIndex][Grid.ZIndex - 1], 10);
                        ProcessGridFoAirObject(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex - 1], 14);
                        ProcessGridFoAirObject(ref PlaneGrid.GetGridMap()[Grid.XIndex - 1][Grid.ZIndex - 1], 14);
                    }
                } else {
                    if (Grid.ZIndex - 1 >= 0) {
                        ProcessGridFoAirObject(ref PlaneGrid.GetGridMap()[Grid.XIndex][Grid.ZIndex - 1], 10);
                        ProcessGridFoAirObject(ref PlaneGrid.GetGridMap()[Grid.XIndex - 1][Grid.ZIndex - 1], 14);
                    }
                }
            } else {
                ProcessGridFoAirObject(ref PlaneGrid.GetGridMap()[Grid.XIndex][Grid.ZIndex - 1], 10);
                ProcessGridFoAirObject(ref PlaneGrid.GetGridMap()[Grid.XIndex - 1][Grid.ZIndex - 1], 14);
                if (Grid.XIndex + 1 < GridPlane.GetXGridCountForPath()) {
                    ProcessGridFoAirObject(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex], 10);
                    ProcessGridFoAirObject(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex - 1], 14);
                }
            }
        } else {
            ProcessGridFoAirObject(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex], 10);
            if (Grid.ZIndex + 1 < GridPlane.GetZGridCountForPath()) {
                ProcessGridFoAirObject(ref PlaneGrid.GetGridMap()[Grid.XIndex][Grid.ZIndex + 1], 10);
                ProcessGridFoAirObject(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex + 1], 14);

                if (Grid.ZIndex - 1 >= 0) {
                    ProcessGridFoAirObject(ref PlaneGrid.GetGridMap()[Grid.XIndex][Grid.ZIndex - 1], 10);
                    ProcessGridFoAirObject(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex - 1], 14);
                }
            } else {
                ProcessGridFoAirObject(ref PlaneGrid.GetGridMap()[Grid.XIndex][Grid.ZIndex - 1], 10);
                ProcessGridFoAirObject(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex - 1], 14);
            }
        }
    }

    /// <summary>
    /// Same neighbour walk as the air version, except each cell goes through ProcessGridForNormal,
    /// which rejects building-blocked cells.
    /// </summary>
    void IterationNeighbourForNormal(GridNode Grid) {
        if (Grid.XIndex - 1 >= 0) {
            ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex - 1][Grid.ZIndex], 10);
            if (Grid.ZIndex + 1 < GridPlane.GetZGridCountForPath()) {
                ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex][Grid.ZIndex + 1], 10);
                ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex - 1][Grid.ZIndex + 1], 14);

                if (Grid.XIndex + 1 < GridPlane.GetXGridCountForPath()) {
                    ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex], 10);
                    ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex + 1], 14);

                    if (Grid.ZIndex - 1 >= 0) {
                        ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex][Grid.ZIndex - 1], 10);
                        ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex - 1], 14);
                        ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex - 1][Grid.ZIndex - 1], 14);
                    }
                } else {
                    if (Grid.ZIndex - 1 >= 0) {
                        ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex][Grid.ZIndex - 1], 10);
                        ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex - 1][Grid.ZIndex - 1], 14);
                    }
                }
            } else {
                ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex][Grid.ZIndex - 1], 10);
                ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex - 1][Grid.ZIndex - 1], 14);
                if (Grid.XIndex + 1 < GridPlane.GetXGridCountForPath()) {
                    ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex], 10);
                    ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex - 1], 14);
                }
            }
        } else {
            ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex], 10);
            if (Grid.ZIndex + 1 < GridPlane.GetZGridCountForPath()) {
                ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex][Grid.ZIndex + 1], 10);
                ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex + 1], 14);

                if (Grid.ZIndex - 1 >= 0) {
                    ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex][Grid.ZIndex - 1], 10);
                    ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex - 1], 14);
                }
            } else {
                ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex][Grid.ZIndex - 1], 10);
                ProcessGridForNormal(ref PlaneGrid.GetGridMap()[Grid.XIndex + 1][Grid.ZIndex - 1], 14);
            }
        }
    }

    /// <summary>
    /// Relaxes one neighbour for an air search. A cell counts as open or closed only if its
    /// CurPathID matches the current search; otherwise its stale flags are overwritten when it is
    /// first reached.
    /// </summary>
    void ProcessGridFoAirObject(ref GridNode TempGrid, int AddG) {
        if (TempGrid.CurPathID == RecyclePathID && TempGrid.bInClose) {
            return;
        }

        // Applies the crowd multiplier only if SetAreaCost stamped this cell in the current
        // search. For example, a multiplier of 1.5 turns a diagonal step of 14 into (int)21.0 =
        // 21.
        if (TempGrid.CurPathID == RecyclePathID && TempGrid.CostMultiple > 1.0f) {
            AddG = (int)(TempGrid.CostMultiple * AddG);
        }

        // First time this search reaches the cell. G is the current cell's G from the map plus the
        // step cost. H is ten times the Manhattan distance: from (3,5) to a target at (7,2) it is
        // 10*(4+3)=70.
        if (TempGrid.CurPathID != RecyclePathID || (TempGrid.CurPathID == RecyclePathID && !TempGrid.bInOpen)) {
            TempGrid.CurPathID = RecyclePathID;
            TempGrid.bInOpen = true;
            TempGrid.G = PlaneGrid.GetGridMap()[CurGrid.XIndex][CurGrid.ZIndex].G + AddG;
            TempGrid.H = 10 * (Math.Abs(TempGrid.XIndex - TargetGrid.XIndex) + Math.Abs(TempGrid.ZIndex - TargetGrid.ZIndex));
            TempGrid.F = TempGrid.G + TempGrid.H;
            TempGrid.ParentXIndex = CurGrid.XIndex;
            TempGrid.ParentZIndex = CurGrid.ZIndex;
            TempGrid.bInClose = false;
            AddToOpenList(TempGrid);
        } else {
            // The cell is already in the open list. It is reparented only if the route through the
            // current cell is strictly cheaper, and it is then pushed again with the new F.
            if (PlaneGrid.GetGridMap()[CurGrid.XIndex][CurGrid.ZIndex].G + AddG < TempGrid.G) {
                TempGrid.G = PlaneGrid.GetGridMap()[CurGrid.XIndex][CurGrid.ZIndex].G + AddG;
                TempGrid.F = TempGrid.G + TempGrid.H;
                TempGrid.ParentXIndex = CurGrid.XIndex;
                TempGrid.ParentZIndex = CurGrid.ZIndex;
                AddToOpenList(TempGrid);
            }
        }
    }

    /// <summary>
    /// Ground-unit version of the relax step. It is identical to the air one except that cells
    /// flagged BlockedByBuilding are never entered.
    /// </summary>
    void ProcessGridForNormal(ref GridNode TempGrid, int AddG) {
        if (TempGrid.BlockedByBuilding) {
            return;
        }

        if (TempGrid.CurPathID == RecyclePathID && TempGrid.bInClose) {
            return;
        }

        if (TempGrid.CurPathID == RecyclePathID && TempGrid.CostMultiple > 1.0f) {
            AddG = (int)(TempGrid.CostMultiple * AddG);
        }

        if (TempGrid.CurPathID != RecyclePathID || (TempGrid.CurPathID == RecyclePathID && !TempGrid.bInOpen)) {
            TempGrid.CurPathID = RecyclePathID;
            TempGrid.bInOpen = true;
            TempGrid.G = PlaneGrid.GetGridMap()[CurGrid.XIndex][CurGrid.ZIndex].G + AddG;
            TempGrid.H = 10 * (Math.Abs(TempGrid.XIndex - TargetGrid.XIndex) + Math.Abs(TempGrid.ZIndex - TargetGrid.ZIndex));
            TempGrid.F = TempGrid.G + TempGrid.H;
            TempGrid.ParentXIndex = CurGrid.XIndex;
            TempGrid.ParentZIndex = CurGrid.ZIndex;
            TempGrid.bInClose = false;
            AddToOpenList(TempGrid);
        } else {
            if (PlaneGrid.GetGridMap()[CurGrid.XIndex][CurGrid.ZIndex].G + AddG < TempGrid.G) {
                TempGrid.G = PlaneGrid.GetGridMap()[CurGrid.XIndex][CurGrid.ZIndex].G + AddG;
                TempGrid.F = TempGrid.G + TempGrid.H;
                TempGrid.ParentXIndex = CurGrid.XIndex;
                TempGrid.ParentZIndex = CurGrid.ZIndex;
                AddToOpenList(TempGrid);
            }
        }
    }

    /// <summary>
    /// Air search. Returns true and prepends the route to Path when the target cell is reached;
    /// returns false when the heap runs empty or there is no grid.
    /// </summary>
    bool GetPathForAirObject(Vector3 StartPos, Vector3 EndPos, Building targetBuilding, ref List<Vector3> Path) {
        // Clears the building flag on the target's footprint so the goal cells can be entered. The
        // flag is set back to true on both exits of the loop.
        SetTargetBuildingBlock(targetBuilding, false);

        // Empties the heap for this search. Slot 0 stays unused.
        NumberOfItems = 1;
        if (PlaneGrid == null) {
            return false;
        }

        // A new ID makes every cell from earlier searches stale at once. The ID wraps to 1 after
        // 24,000,000.
        ++RecyclePathID;
        if (RecyclePathID > 24000000) {
            RecyclePathID = 1;
        }

        TargetGrid = GridPlane.GetPathGridIndex(EndPos);
       
        BeginGrid = GridPlane.GetPathGridIndex(StartPos);

        // Must run after BeginGrid and TargetGrid are set and after the ID bump, because
        // SetAreaCost compares against BeginGrid and stamps cells with the new ID.
        RefreshGridRoleCost(true);

        CurGrid.XIndex = BeginGrid.XIndex;
        CurGrid.ZIndex = BeginGrid.ZIndex;
        // Closes the start cell in the map before its neighbours are expanded.
        PlaneGrid.GetGridMap()[BeginGrid.XIndex][BeginGrid.ZIndex].bInClose = true;

        do {
            // The target test runs before expansion, so a start cell equal to the target succeeds
            // at once and Trace adds nothing to Path.
            if (CurGrid.XIndex == TargetGrid.XIndex && CurGrid.ZIndex == TargetGrid.ZIndex) {
                break;
            }

            IterationNeighbourForAirObject(CurGrid);

            // A NumberOfItems of 1 or less means nothing is left to pop, so no route exists. The
            // target's block is restored before returning false.
            if (NumberOfItems <= 1) {
                SetTargetBuildingBlock(targetBuilding, true);
                return false;
            }
            
            // The popped node becomes CurGrid, and the copy in the map is flagged closed so
            // ProcessGrid skips it from now on.
            CurGrid = RemoveFromOpenList();
            PlaneGrid.GetGridMap()[CurGrid.XIndex][CurGrid.ZIndex].bInClose = true;
        } while (true);

        // CurGrid is the target cell here, so Trace walks parent links from the target back to the
        // start.
        Trace(ref Path);

        SetTargetBuildingBlock(targetBuilding, true);

        return true;
    }

    /// <summary>
    /// Ground search. Same flow as the air search, but it expands with IterationNeighbourForNormal
    /// and computes crowd costs only from non-air units.
    /// </summary>
    bool GetPathForNormal(Vector3 StartPos, Vector3 EndPos, Building targetBuilding, ref List<Vector3> Path) {
        SetTargetBuildingBlock(targetBuilding, false);

        NumberOfItems = 1;
        if (PlaneGrid == null) {
            return false;
        }

        ++RecyclePathID;
        if (RecyclePathID > 24000000) {
            RecyclePathID = 1;
        }

        TargetGrid = GridPlane.GetPathGridIndex(EndPos);

        BeginGrid = GridPlane.GetPathGridIndex(StartPos);

        RefreshGridRoleCost(false);

        CurGrid.XIndex = BeginGrid.XIndex;
        CurGrid.ZIndex = BeginGrid.ZIndex;
        PlaneGrid.GetGridMap()[BeginGrid.XIndex][BeginGrid.ZIndex].bInClose = true;

        do {
            if (CurGrid.XIndex == TargetGrid.XIndex && CurGrid.ZIndex == TargetGrid.ZIndex) {
                break;
            }

            IterationNeighbourForNormal(CurGrid);

            if (NumberOfItems <= 1) {
                SetTargetBuildingBlock(targetBuilding, true);
                return false;
            }

            CurGrid = RemoveFromOpenList();
            PlaneGrid.GetGridMap()[CurGrid.XIndex][CurGrid.ZIndex].bInClose = true;
        } while (true);

        Trace(ref Path);

        SetTargetBuildingBlock(targetBuilding, true);

        return true;
    }

    /// <summary>
    /// Chooses the air or ground search from the bIsAir flag on this unit's own attack data.
    /// </summary>
    public bool GetPath(Vector3 StartPos, Vector3 EndPos, Building targetBuilding, ref List<Vector3> Path) {
        if (mFightObjectComponent.GetAttackControllerComponent().GetAttackData().bIsAir) {
            return GetPathForAirObject(StartPos, EndPos, targetBuilding, ref Path);
        } else {
            return GetPathForNormal(StartPos, EndPos, targetBuilding, ref Path);
        }
    }

    /// <summary>
    /// Stamps the square footprint of every static scene object, PathGridSize cells on each side
    /// starting at its lower-left path index.
    /// </summary>
    void RefreshGridStaticObjectBlock() {
        var tempStaticBuildingDatas = Common.Base.MonoSceneSingleton<BuildingManager>.GetInstance().GetStaticGameObjectsInfo();
        foreach (var PairItem in tempStaticBuildingDatas) {
            SetBatchBlock(PairItem.Value.GridPosIndexForPath, PairItem.Value.PathGridSize, PairItem.Value.PathGridSize);
        }
    }

    /// <summary>
    /// Marks cells under attacking and defending units. The flag passes through, so only units
    /// whose air flag matches this search type add cost.
    /// </summary>
    void RefreshGridRoleCost(bool airObjectFindPath) {
        SetRoleGridCost(Common.Base.MonoSceneSingleton<FightManager>.GetInstance().GetAttackArmys(), airObjectFindPath);
        SetRoleGridCost(Common.Base.MonoSceneSingleton<FightManager>.GetInstance().GetDefendArmys(), airObjectFindPath);
    }

    /// <summary>
    /// Skips null armies, this unit itself, its current target, and units of the other movement
    /// type.
    /// </summary>
    void SetRoleGridCost(Dictionary<int, Army> TempArmys, bool airObjectFindPath) {
        GameObject targetObject = mFightObjectComponent.GetAttackControllerComponent().GetTarget();

        var enumerator = TempArmys.GetEnumerator();
        while (enumerator.MoveNext()) {
            if (enumerator.Current.Value == null) {
                continue;
            }

            int RoleGridCount = Common.Base.Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath;

            GameObject tempObj = enumerator.Current.Value.GetHero();
            if (tempObj != null && tempObj != gameObject && tempObj != targetObject && tempObj.GetComponent<FightObject>().GetAttackControllerComponent().GetAttackData().bIsAir == airObjectFindPath) {
                GridIndex TempGridIndex = GridPlane.GetPathGridIndex(tempObj.transform.position);
                // Steps back half the role square, so that SetAreaCost, which adds the same half
                // back, lands on the unit's own cell. With RoleGridCount 3, a unit at (10,10)
                // gives corner (9,9), and the centre is (9+1, 9+1) = (10,10).
                TempGridIndex.XIndex -= (Common.Base.Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath - 1) / 2;
                TempGridIndex.ZIndex -= (Common.Base.Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath - 1) / 2;
                SetAreaCost(TempGridIndex, RoleGridCount, RoleGridCount, airObjectFindPath);
            }

            List<GameObject> TempSoldiers = enumerator.Current.Value.GetSoldiers();
            for (int i = 0; i < TempSoldiers.Count; i++) {
                if (TempSoldiers[i] != null && TempSoldiers[i] != gameObject && TempSoldiers[i] != targetObject && TempSoldiers[i].GetComponent<FightObject>().GetAttackControllerComponent().GetAttackData().bIsAir == airObjectFindPath) {
                    GridIndex TempGridIndex = GridPlane.GetPathGridIndex(TempSoldiers[i].transform.position);
                    TempGridIndex.XIndex -= (Common.Base.Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath - 1) / 2;
                    TempGridIndex.ZIndex -= (Common.Base.Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath - 1) / 2;
                    SetAreaCost(TempGridIndex, RoleGridCount, RoleGridCount, airObjectFindPath);
                }
            }
        }
    }

    /// <summary>
    /// Adds crowd cost to the centre cell of the given square only. The start cell is excluded so
    /// the moving unit is not penalised for standing where it is.
    /// </summary>
    void SetAreaCost(GridIndex LeftDownGrid, int XCount, int ZCount, bool airObjectFindPath) {
        int XIndex = LeftDownGrid.XIndex + (XCount - 1) / 2;
        int ZIndex = LeftDownGrid.ZIndex + (ZCount - 1) / 2;

        if (BeginGrid.XIndex == XIndex && BeginGrid.ZIndex == ZIndex) {
            return;
        }

        // The cell was already stamped in this search, for example by a second unit on the same
        // cell, so its multiplier grows by the configured increment.
        if (PlaneGrid.GetGridMap()[XIndex][ZIndex].CurPathID == RecyclePathID) {
            PlaneGrid.GetGridMap()[XIndex][ZIndex].CostMultiple += Common.Base.Singleton<GlobalConfig>.GetInstance().RoleGridCostMultipleAdd;
        } else {
            // First unit on this cell in this search: stamp the cell, clear its open and closed
            // flags, and set the base multiplier. For ground searches, cells blocked by buildings
            // are left unstamped, so they keep no crowd cost.
            if (airObjectFindPath) {
                PlaneGrid.GetGridMap()[XIndex][ZIndex].CurPathID = RecyclePathID;
                PlaneGrid.GetGridMap()[XIndex][ZIndex].bInOpen = false;
                PlaneGrid.GetGridMap()[XIndex][ZIndex].bInClose = false;
                PlaneGrid.GetGridMap()[XIndex][ZIndex].CostMultiple = Common.Base.Singleton<GlobalConfig>.GetInstance().RoleGridCostMultiple;
            } else {
                if (!PlaneGrid.GetGridMap()[XIndex][ZIndex].BlockedByBuilding) {
                    PlaneGrid.GetGridMap()[XIndex][ZIndex].CurPathID = RecyclePathID;
                    PlaneGrid.GetGridMap()[XIndex][ZIndex].bInOpen = false;
                    PlaneGrid.GetGridMap()[XIndex][ZIndex].bInClose = false;
                    PlaneGrid.GetGridMap()[XIndex][ZIndex].CostMultiple = Common.Base.Singleton<GlobalConfig>.GetInstance().RoleGridCostMultiple;
                }
            }
        }
    }

    /// <summary>
    /// Stamps a full RoleGridCount square around each attacking and defending unit through
    /// SetRoleGridBlock.
    /// </summary>
    void RefreshGridRoleBlock() {
        SetRoleGridBlock(Common.Base.MonoSceneSingleton<FightManager>.GetInstance().GetAttackArmys());
        SetRoleGridBlock(Common.Base.MonoSceneSingleton<FightManager>.GetInstance().GetDefendArmys());
    }

    /// <summary>
    /// Stamps each cell of a rectangle with the current search ID. Cells outside the grid are
    /// skipped, and so is the target cell, which is never marked. Open and closed flags and costs
    /// are left as they were.
    /// </summary>
    void SetBatchBlock(GridIndex LeftDownGrid, int XCount, int ZCount) {
        for (int i = 0; i < XCount; ++i) {
            if (LeftDownGrid.XIndex + i < 0 || LeftDownGrid.XIndex + i > GridPlane.GetXGridCountForPath() - 1) {
                continue;
            }

            for (int j = 0; j < ZCount; ++j) {
                if (LeftDownGrid.ZIndex + j < 0 || LeftDownGrid.ZIndex + j > GridPlane.GetZGridCountForPath() - 1) {
                    continue;
                }

                if (LeftDownGrid.XIndex + i == TargetGrid.XIndex && LeftDownGrid.ZIndex + j == TargetGrid.ZIndex) {
                    continue;
                }

                PlaneGrid.GetGridMap()[LeftDownGrid.XIndex + i][LeftDownGrid.ZIndex + j].CurPathID = RecyclePathID;
            }
        }
    }

    /// <summary>
    /// Like SetRoleGridCost, but it stamps the whole square around each unit regardless of air
    /// flag. It takes the target from the AttackController component rather than through
    /// FightObject.
    /// </summary>
    void SetRoleGridBlock(Dictionary<int, Army> TempArmys) {
        GameObject targetObject = gameObject.GetComponent<AttackController>().GetTarget();

        var enumerator = TempArmys.GetEnumerator();
        while (enumerator.MoveNext()) {
            if (enumerator.Current.Value == null) {
                continue;
            }

            int RoleGridCount = Common.Base.Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath;
            
            GameObject tempObj = enumerator.Current.Value.GetHero();
            if (tempObj != null && tempObj != gameObject && tempObj != targetObject) {
                GridIndex TempGridIndex = GridPlane.GetPathGridIndex(tempObj.transform.position);
                TempGridIndex.XIndex -= (Common.Base.Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath - 1) / 2;
                TempGridIndex.ZIndex -= (Common.Base.Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath - 1) / 2;
                SetBatchBlock(TempGridIndex, RoleGridCount, RoleGridCount);
            }

            List<GameObject> TempSoldiers = enumerator.Current.Value.GetSoldiers();
            for (int i = 0; i < TempSoldiers.Count; i++) {
                if (TempSoldiers[i] != null && TempSoldiers[i] != gameObject && TempSoldiers[i] != targetObject) {
                    GridIndex TempGridIndex = GridPlane.GetPathGridIndex(TempSoldiers[i].transform.position);
                    TempGridIndex.XIndex -= (Common.Base.Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath - 1) / 2;
                    TempGridIndex.ZIndex -= (Common.Base.Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath - 1) / 2;
                    SetBatchBlock(TempGridIndex, RoleGridCount, RoleGridCount);
                }
            }
        }
    }

    /// <summary>
    /// Stamps the player's own normal buildings, plus pitfalls and totems whose IsSet flag is true.
    /// Unset ones are left alone.
    /// </summary>
    void RefreshGridMyBuildingBlock() {
        var tempNormalBuildingDatas = Common.Base.Singleton<PlayerData>.GetInstance().GetNormalBuildingDatas();
        foreach (var PairItem in tempNormalBuildingDatas) {
            SetBatchBlock(PairItem.Value.GridPosIndexForPath, PairItem.Value.PathGridSize, PairItem.Value.PathGridSize);
        }

        {
            var tempPitfallAndTotem = Common.Base.Singleton<PlayerData>.GetInstance().GetMyAllPitfall();
            var enumerator = tempPitfallAndTotem.GetEnumerator();
            while (enumerator.MoveNext()) {
                if (!enumerator.Current.Value.IsSet) {
                    continue;
                }
                SetBatchBlock(enumerator.Current.Value.GridPosIndexForPath, enumerator.Current.Value.PathGridSize, enumerator.Current.Value.PathGridSize);
            }
        }

        {
            var tempPitfallAndTotem = Common.Base.Singleton<PlayerData>.GetInstance().GetMyAllTotem();
            var enumerator = tempPitfallAndTotem.GetEnumerator();
            while (enumerator.MoveNext()) {
                if (!enumerator.Current.Value.IsSet) {
                    continue;
                }
                SetBatchBlock(enumerator.Current.Value.GridPosIndexForPath, enumerator.Current.Value.PathGridSize, enumerator.Current.Value.PathGridSize);
            }
        }
    }

    /// <summary>
    /// Stamps the footprints of scene buildings, pitfalls and totems, except the object this unit
    /// is currently targeting.
    /// </summary>
    void RefreshGridBuildingBlock() {
        GameObject targetObject = gameObject.GetComponent<AttackController>().GetTarget();

        {
            var tempNormalBuildingInfos = Common.Base.MonoSceneSingleton<BuildingManager>.GetInstance().GetNormalBuildings();
            var enumerator = tempNormalBuildingInfos.GetEnumerator();
            while (enumerator.MoveNext()) {
                if (enumerator.Current.Value == null) {
                    continue;
                }
                // The target is compared with each building's GameObject, so the building under
                // attack is never stamped.
                if (targetObject != null) {
                    if (targetObject == enumerator.Current.Value.gameObject) {
                        continue;
                    }
                }
                var tempBuilding = enumerator.Current.Value.GetBuildingComponent().GetBuildingData();
                SetBatchBlock(tempBuilding.GridPosIndexForPath, tempBuilding.PathGridSize, tempBuilding.PathGridSize);
            }
        }

        {
            var tempPitfallAndTotemInfos = Common.Base.MonoSceneSingleton<BuildingManager>.GetInstance().GetPitfallAndTotem();
            var enumerator = tempPitfallAndTotemInfos.GetEnumerator();
            while (enumerator.MoveNext()) {
                if (enumerator.Current.Value == null) {
                    continue;
                }
                if (targetObject != null) {
                    if (targetObject == enumerator.Current.Value) {
                        continue;
                    }
                }
                var tempBuilding = enumerator.Current.Value.GetComponent<Building>().GetBuildingData();
                PitfallBuilding tempPitfall = tempBuilding as PitfallBuilding;
                // Non-pitfall entries such as totems are always stamped. Pitfalls are stamped only
                // once IsTriggered is true, so untriggered ones stay passable.
                if (tempPitfall == null || (tempPitfall != null && tempPitfall.IsTriggered)) {
                    SetBatchBlock(tempBuilding.GridPosIndexForPath, tempBuilding.PathGridSize, tempBuilding.PathGridSize);
                }
            }
        }
    }

    /// <summary>
    /// Follows the parent indexes stored in the grid map from CurGrid back to BeginGrid, converting
    /// each cell to a world position. Positions are inserted at index 0, ahead of anything already
    /// in Path, so the list reads start to target. The target is included and the start cell is
    /// not.
    /// </summary>
    void Trace(ref List<Vector3> Path) {
        GridIndex TraceGridIndex = new GridIndex(CurGrid.XIndex, CurGrid.ZIndex);
        Vector3 TracePos = Vector3.zero;
        int TempXIndex = 0;
        int TempZIndex = 0;

        // Stops when the walk reaches the start cell. The result depends on every cell on the
        // chain having parents set during this search.
        while (TraceGridIndex.XIndex != BeginGrid.XIndex || TraceGridIndex.ZIndex != BeginGrid.ZIndex) {
            TracePos = GridPlane.GetPathGridPosition(TraceGridIndex);
            Path.Insert(0, TracePos);

            TempXIndex = PlaneGrid.GetGridMap()[TraceGridIndex.XIndex][TraceGridIndex.ZIndex].ParentXIndex;
            TempZIndex = PlaneGrid.GetGridMap()[TraceGridIndex.XIndex][TraceGridIndex.ZIndex].ParentZIndex;
            TraceGridIndex.XIndex = TempXIndex;
            TraceGridIndex.ZIndex = TempZIndex;
        }
    }

    /// <summary>
    /// True only when both indexes differ by exactly one, so (2,3) and (3,4) are diagonal, while
    /// (2,3) and (2,4) or (2,3) and (4,5) are not.
    /// </summary>
    bool IsDiagonal(GridIndex Grid1, GridIndex Grid2) {
        if (Math.Abs(Grid1.XIndex - Grid2.XIndex) == 1 && Math.Abs(Grid1.ZIndex - Grid2.ZIndex) == 1) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Writes bBlock into BlockedByBuilding for each cell of the building's footprint that lies
    /// inside the grid. Returns without change if the building or its GameObject is null.
    /// </summary>
    private void SetTargetBuildingBlock(Building building, bool bBlock) {
        if (building == null || building.gameObject == null) {
            return;
        }

        for (int i = 0; i < building.GetBuildingData().PathGridSize; ++i) {
            if (building.GetBuildingData().GridPosIndexForPath.XIndex + i < 0 || building.GetBuildingData().GridPosIndexForPath.XIndex + i > GridPlane.GetXGridCountForPath() - 1) {
                continue;
            }

            for (int j = 0; j < building.GetBuildingData().PathGridSize; ++j) {
                if (building.GetBuildingData().GridPosIndexForPath.ZIndex + j < 0 || building.GetBuildingData().GridPosIndexForPath.ZIndex + j > GridPlane.GetZGridCountForPath() - 1) {
                    continue;
                }

                // Writes the given value over every in-range footprint cell. Passing true
                // therefore leaves the whole clipped square blocked, whatever those cells held
                // before the search.
                PlaneGrid.GetGridMap()[building.GetBuildingData().GridPosIndexForPath.XIndex + i][building.GetBuildingData().GridPosIndexForPath.ZIndex + j].BlockedByBuilding = bBlock;
            }
        }
    }
}
