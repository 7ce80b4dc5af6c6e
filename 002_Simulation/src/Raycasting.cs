/*
 * Finds grid blocks along a ray through a block-built machine by stepping cell by cell with an
 * integer 3D line walk. The first-person method moves a physics raycast hit into the hit body's
 * local grid frame, walks the rest of the dig distance and reports the grid position of the first
 * cell holding a tiled placed machine. The multi-block method walks from a spawn request's grid
 * position over that request's machine and spends a shared damage budget across the tiles it
 * meets, recording each in the caller's dictionary through a private helper. Both walks pick the
 * dominant axis, step it once per iteration and shift the other two axes by accumulated error.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Holds only static helpers and no instance state.
/// </summary>
internal sealed class Raycasting {

    /// <summary>
    /// Returns true and writes the tile's grid position to resultByteLocation when a tiled cell
    /// lies within digDistance of rayOrigin along the ray; otherwise returns false and leaves
    /// resultByteLocation unchanged. teamOfBlockHit is written on every path, info once a rigidbody
    /// is found, and rayEnd is used only for its direction.
    /// </summary>
    public static bool DigCloseBlockAlongRayFirstPerson(RaycastHit primaryRayHit, Vector3 rayOrigin, Vector3 rayEnd, float digDistance, GameStateService gameState, Byte3? briefProtectedPosition0refDigLocation, ref Byte3 resultByteLocation, ref int teamOfBlockHit, ref CubeEventHub info) {
        int changeInX;
        int changeInY;
        int changeInZ;

        int absChangeX;
        int absChangeY;
        int absChangeZ;

        int twiceAbsChangeX;
        int twiceAbsChangeY;
        int twiceAbsChangeZ;

        int signOfChangeX;
        int signOfChangeY;
        int signOfChangeZ;

        PlacedMachine temp;

        float yError;
        float zError;

        // A collider with no parent rigidbody gives no grid to walk, so the team is reported as -1
        // and info is left untouched.
        Rigidbody hit = GameObjectUtils.FindParentRigidbody(primaryRayHit.collider.transform);
        if (hit == null) {
            teamOfBlockHit = -1;
            return false;
        }


        Quaternion invQuat;
        Vector3 direction = rayEnd.normalized;

        GameObject go = GameObjectUtils.FindRootObject(hit.transform);
        teamOfBlockHit = gameState.GetOwningTeamIDFromObject(go);

        invQuat = Quaternion.Inverse(hit.rotation);
        // The hit point is pushed 0.02 world units further along the ray, past the hit surface, so
        // flooring picks the cell behind the face. It is then moved into the body's local frame by
        // removing its position and undoing its rotation before scaling to grid units.
        Vector3 ld1 = ((invQuat * (direction * 0.02f + primaryRayHit.point - hit.position)));
        Vector3 furthestLocation = GridConversion.ScaleUpVector(ld1);
        Vector3 inversedirection = invQuat * (rayEnd.normalized);
        info = gameState.GetCubeEventHub(teamOfBlockHit);

        // Only the distance left after reaching the hit point is walked, in grid units; if the hit
        // is already beyond digDistance this is negative and the end point lies behind the start.
        float distToTravelToEnd = GridConversion.ScaleUpFloat(digDistance - Vector3.Distance(rayOrigin, primaryRayHit.point));

        Vector3 newCoords = furthestLocation + inversedirection * distToTravelToEnd;

        // Flooring maps continuous grid coordinates to cell indices, so -0.5 becomes cell -1, not
        // 0.
        Int3 oldCoords = new Int3((int)Math.Floor(furthestLocation.x), (int)Math.Floor(furthestLocation.y), (int)Math.Floor(furthestLocation.z));
        Int3 newCoords2 = new Int3((int)Math.Floor(newCoords.x), (int)Math.Floor(newCoords.y), (int)Math.Floor(newCoords.z));
        changeInX = newCoords2.x - oldCoords.x;
        changeInY = newCoords2.y - oldCoords.y;
        changeInZ = newCoords2.z - oldCoords.z;

        absChangeX = Mathf.Abs(changeInX); // get the absolute value of change
        absChangeY = Mathf.Abs(changeInY);
        absChangeZ = Mathf.Abs(changeInZ);

        twiceAbsChangeX = absChangeX << 1; // double - value of change
        twiceAbsChangeY = absChangeY << 1;
        twiceAbsChangeZ = absChangeZ << 1;

        // A zero change takes sign +1, which is harmless because that axis then never advances.
        signOfChangeX = changeInX >= 0 ? 1 : -1;
        signOfChangeY = changeInY >= 0 ? 1 : -1;
        signOfChangeZ = changeInZ >= 0 ? 1 : -1;




        // Defines the main axis
        if (absChangeX >= absChangeY && absChangeX >= absChangeZ) {
            int j = 0;
            // Error terms start at twice the minor change minus the major change. For a change of
            // (4,2,1) the walk visits (0,0,0), (1,0,0), (2,1,0) and (3,1,1) relative to the start
            // and stops before the end cell (4,2,1). If all changes are zero this branch is taken
            // and the loop does not run.
            yError = twiceAbsChangeY - absChangeX;
            zError = twiceAbsChangeZ - absChangeX;
            // The walk stops after absChangeX cells or after as many cells as the grid is wide on
            // x, whichever comes first.
            for (j = 0; j < absChangeX && j < info.GetGridSize().x; j++)//x
            {
                // The current cell is tested before stepping, so the start cell is checked first
                // and a hit returns at once.
                temp = info.GetPlacedMachineAt(oldCoords);
                if (temp != null && temp.GetTile() != null) {
                    resultByteLocation = temp.GetGridPosition();
                    return true;
                }

                if (yError > 0) {
                    oldCoords.y += signOfChangeY;
                    yError -= twiceAbsChangeX;
                }
                if (zError > 0) {
                    oldCoords.z += signOfChangeZ;
                    zError -= twiceAbsChangeX;
                }

                yError += twiceAbsChangeY;
                zError += twiceAbsChangeZ;
                oldCoords.x += signOfChangeX;
            }
        } else if (absChangeY > absChangeX && absChangeY >= absChangeZ) {
            int t = 0;
            // In this branch yError tracks the x axis and zError the z axis; the z branch likewise
            // uses them for x and y.
            yError = twiceAbsChangeX - absChangeY;
            zError = twiceAbsChangeZ - absChangeY;
            for (t = 0; t < absChangeY && t < info.GetGridSize().y; t++)//y
            {
                temp = info.GetPlacedMachineAt(oldCoords);

                if (temp != null && temp.GetTile() != null) {
                    resultByteLocation = temp.GetGridPosition();

                    return true;
                }

                if (yError > 0) {
                    oldCoords.x += signOfChangeX;
                    yError -= twiceAbsChangeY;
                }
                if (zError > 0) {
                    oldCoords.z += signOfChangeZ;
                    zError -= twiceAbsChangeY;
                }

                yError += twiceAbsChangeX;
                zError += twiceAbsChangeZ;
                oldCoords.y += signOfChangeY;

            }

        } else if (absChangeZ > absChangeX && absChangeZ > absChangeY) {
            int r = 0;
            yError = twiceAbsChangeX - absChangeZ;
            zError = twiceAbsChangeY - absChangeZ;
            for (r = 0; r < absChangeZ && r < info.GetGridSize().z; r++)//z
            {
                temp = info.GetPlacedMachineAt(oldCoords);

                if (temp != null && temp.GetTile() != null) {
                    resultByteLocation = temp.GetGridPosition();

                    return true;
                }


                if (yError > 0) {
                    oldCoords.x += signOfChangeX;
                    yError -= twiceAbsChangeZ;
                }
                if (zError > 0) {
                    oldCoords.y += signOfChangeY;
                    zError -= twiceAbsChangeZ;
                }

                yError += twiceAbsChangeX;
                zError += twiceAbsChangeY;
                oldCoords.z += signOfChangeZ;

            }

        }

        // Reached when no tiled cell is met within the step limit.
        return false;
    }

	/// <summary>
	/// Walks from pla.gridPosition along position for distance grid units over pla.machine,
	/// spending breadth as a damage budget across tiles in the order met. Tiles already in
	/// digSilent are skipped, and each newly met tile is added with its health after damage.
	/// Returns early once the budget is spent, otherwise when the walk ends.
	/// </summary>
	public static void DigMultipleBlocks(SpawnRequest pla, int breadth, Vector3 position, float distance, ref Dictionary<Cube, int> digSilent) {

        PlacedMachine temp, temp28, temp38;
        int changeInX;
        int changeInY;
        int changeInZ;

        int absChangeX;
        int absChangeY;
        int absChangeZ;

        int twiceAbsChangeX;
        int twiceAbsChangeY;
        int twiceAbsChangeZ;

        int signOfChangeX;
        int signOfChangeY;
        int signOfChangeZ;

        Int3 newCoords2;
        Int3 oldCoords;
        Byte3 gridSize;

        int temp2;
        int j;

        float yError;
        float zError;

        j = 0;
        temp2 = 0;
        yError = 0;
        zError = 0;

        // Start and end are computed in grid units directly, with no world-to-local conversion.
        Vector3 rayOrigin = pla.gridPosition.ToVector3();
        Vector3 newCoords = rayOrigin + position * distance;

        // The start cell is the request's grid position itself; only the end point is floored.
        oldCoords = new Int3((int)pla.gridPosition.x, (int)pla.gridPosition.y, (int)pla.gridPosition.z);
        newCoords2 = new Int3((int)Math.Floor(newCoords.x), (int)Math.Floor(newCoords.y), (int)Math.Floor(newCoords.z));
        changeInX = newCoords2.x - oldCoords.x;
        changeInY = newCoords2.y - oldCoords.y;
        changeInZ = newCoords2.z - oldCoords.z;

        absChangeX = Math.Abs(changeInX); // get the absolute value of change
        absChangeY = Math.Abs(changeInY);
        absChangeZ = Math.Abs(changeInZ);

        twiceAbsChangeX = absChangeX << 1; // double - value of change
        twiceAbsChangeY = absChangeY << 1;
        twiceAbsChangeZ = absChangeZ << 1;

        signOfChangeX = changeInX >= 0 ? 1 : -1;
        signOfChangeY = changeInY >= 0 ? 1 : -1;
        signOfChangeZ = changeInZ >= 0 ? 1 : -1;


        if (absChangeX >= absChangeY && absChangeX >= absChangeZ) {
            yError = twiceAbsChangeY - absChangeX;
            zError = twiceAbsChangeZ - absChangeX;
            gridSize = pla.machine.GetGridSize();
            for (j = 0; j < absChangeX && j < gridSize.x; j++) {
                temp = pla.machine.GetPlacedMachineAt(oldCoords);


                // Skipping keys already present keeps a tile from being damaged twice in one call
                // and keeps digNum's Add from throwing.
                if (temp != null && temp.GetTile() != null && !digSilent.ContainsKey(temp.GetTile())) {
                    digNum(temp.GetTile(), breadth, ref temp2, ref digSilent);
                    // temp2 counts damage handed out so far across all tiles in this call.
                    if (temp2 == breadth) {
                        return;
                    }
                }

                if (yError > 0) {
                    oldCoords.y += signOfChangeY;
                    yError -= twiceAbsChangeX;
                }
                if (zError > 0) {
                    oldCoords.z += signOfChangeZ;
                    zError -= twiceAbsChangeX;
                }

                yError += twiceAbsChangeY;
                zError += twiceAbsChangeZ;
                oldCoords.x += signOfChangeX;


            }
        } else if (absChangeY > absChangeX && absChangeY >= absChangeZ) {
            int t = 0;
            yError = twiceAbsChangeX - absChangeY;
            zError = twiceAbsChangeZ - absChangeY;
            gridSize = pla.machine.GetGridSize();
            for (t = 0; t < absChangeY && t < gridSize.y; t++) {
                temp28 = pla.machine.GetPlacedMachineAt(oldCoords);

                if (temp28 != null && temp28.GetTile() != null && !digSilent.ContainsKey(temp28.GetTile())) {
                    digNum(temp28.GetTile(), breadth, ref temp2, ref digSilent);
                    if (temp2 == breadth) {
                        return;
                    }
                }

                if (yError > 0) {
                    oldCoords.x += signOfChangeX;
                    yError -= twiceAbsChangeY;
                }
                if (zError > 0) {
                    oldCoords.z += signOfChangeZ;
                    zError -= twiceAbsChangeY;
                }

                yError += twiceAbsChangeX;
                zError += twiceAbsChangeZ;
                oldCoords.y += signOfChangeY;

            }

        } else if (absChangeZ > absChangeX && absChangeZ > absChangeY) {
            int r = 0;
            yError = twiceAbsChangeX - absChangeZ;
            zError = twiceAbsChangeY - absChangeZ;
            gridSize = pla.machine.GetGridSize();
            for (r = 0; r < absChangeZ && r < gridSize.z; r++) {
                temp38 = pla.machine.GetPlacedMachineAt(oldCoords);

                if (temp38 != null && temp38.GetTile() != null && !digSilent.ContainsKey(temp38.GetTile())) {
                    digNum(temp38.GetTile(), breadth, ref temp2, ref digSilent);
                    if (temp2 == breadth) {
                        return;
                    }
                }


                if (yError > 0) {
                    oldCoords.x += signOfChangeX;
                    yError -= twiceAbsChangeZ;
                }
                if (zError > 0) {
                    oldCoords.y += signOfChangeY;
                    zError -= twiceAbsChangeZ;
                }

                yError += twiceAbsChangeX;
                zError += twiceAbsChangeY;
                oldCoords.z += signOfChangeZ;

            }

        }

    }

    /// <summary>
    /// Gives block the smaller of its health and the unspent budget, adds that to digNumber and
    /// records the health left. For breadth 5, a tile with health 3 takes 3 and is stored as 0; a
    /// following tile with health 4 takes 2 and is stored as 2, bringing digNumber to 5.
    /// </summary>
    private static void digNum(Cube block, int breadth, ref int digNumber, ref Dictionary<Cube, int> digSilent) {
        int dblocksometic = UnityEngine.Mathf.Min(block.health, breadth - digNumber);
        digNumber += dblocksometic;
        // Dictionary.Add throws on a duplicate key, so callers check ContainsKey first.
        digSilent.Add(block, block.health - dblocksometic);
    }

}
