/*
 * Casts a ray each frame from the screen centre through the main camera to find the cube or
 * terrain the player is aiming at. It reports to PlacementRaycastState which cube was hit and
 * whether the hit face is a grid-aligned surface. It also passes on the placement checks for the
 * selected cube type.
 */
using UnityEngine;


public sealed class CubeRaycaster : MonoBehaviour 
{
    int collisionMask;
    [Svelto.IoC.Inject] internal CubeDisconnector PlacementValidator { private get; set; }
    [Svelto.IoC.Inject] internal CubeEventHub CubeLookup { private get; set; }
    [Svelto.IoC.Inject] internal ICubeHolder CubeHolder { private get; set; }
    [Svelto.IoC.Inject] internal PlacementRaycastState HitReporter { private get; set; }

    float granularity = 1;

    void Awake()
    {
        collisionMask = 1 << Layers.CubeLayer | 1 << Layers.TerrainLayer;
        granularity = GridConversion.ScaleDownFloat(1);
    }

    void Start()
    {
    }

    void Update()
    {
        Vector3 screenCenter = new Vector3(Screen.width * .5f, Screen.height * .5f, 0);
        Ray ray = Camera.main.ScreenPointToRay(screenCenter);
        bool wantToBuild = false;
        bool visibleSurface = false;

        // Cleared first so that a miss, or a hit with no known cube, reports no cube.
        HitReporter.SetCube(null);

        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 20.0f, collisionMask))
        {
            if (hit.rigidbody != null)
            {
                PlacedMachine root = CubeLookup.GetCubeInfo(GridConversion.ToGridPosition(hit.rigidbody.position));
                if (root != null)
                {
                    HitReporter.SetCube(root.GetTile());
                }
            }

            if (DetectViableSurface(hit))
            {
                wantToBuild = PlacementValidator.CanPlaceCube(hit, CubeHolder.selectedCubeID);
                visibleSurface = true;
            }

        }

        // Runs every frame, whether or not the ray hit anything.
        var isPressedButCannotBuild = PlacementValidator.CanPlaceCube(hit, CubeHolder.selectedCubeID);
        
        HitReporter.SetTargetState(hit, wantToBuild, visibleSurface, !isPressedButCannotBuild);
    }

    bool DetectViableSurface(RaycastHit hit)
    {
        const float threshold = .005f;

        // A face counts only if its normal lies within .995 of one axis and the hit coordinate on
        // that axis sits on a grid line. Because % keeps the sign for negative positions, the
        // remainder is taken as an absolute value.
        for(int i =0; i < 3; i++)
        {
            float dot = Mathf.Abs(hit.normal[i]);

            float diff = Mathf.Abs(hit.point[i] % granularity);

            if (dot > .995f)
            {
                // a threshold is needed for checking the decimal part of the number, for very large world positions
                if (diff < threshold || diff > .195f)
                    return true;
            }
        }
        return false;
    }
}
