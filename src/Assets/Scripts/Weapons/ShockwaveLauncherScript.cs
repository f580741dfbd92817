/*
 * A launcher that attaches a shockwave particle effect for the current level and, on the last
 * round before a reload, plays a loader cocking motion. flamePSStarted tracks whether an effect
 * has been spawned since the last emptying, so DecrementAmmoAndReload spawns a new one on the
 * first shot after a reload. CockLoaderHelper moves the loader child out by cockToPosition and
 * back, each leg taking a fifth of the level's reload time.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("GalaxyHair2D/Weapon/ShockwaveLauncher")]
public class ShockwaveLauncherScript : LauncherScript
{
    protected bool flamePSStarted;
    protected GameObject loader;
    public GameObject[] FlamePSPrefab;
    public Vector3 cockToPosition;

    protected override void Start()
    {
        base.Start();
        Transform loaderTransform = base.gameObject.transform.FindChild("shockwaveLoader");
        if (loaderTransform != null)
        {
            this.loader = loaderTransform.gameObject;
        }

        this.startEmitters();
    }

    public override bool DecrementAmmoAndReload()
    {
        if (!this.flamePSStarted)
        {
            if (!base.IsReloadingAmmo())
            {
                this.startEmitters();
            }
        }

        // Runs on the last round, before the base decrements the ammo.
        if (ammoRemain <= 1)
        {
            this.stopEmitters();
            this.CockLoader();
        }

        return base.DecrementAmmoAndReload();
    }

    protected void startEmitters()
    {
        // FlamePSPrefab needs an entry for every level index used.
        if (this.FlamePSPrefab[this.CurrentLevel] != null)
        {
            print("creating shockwave ps");
            GameObject go = Instantiate(this.FlamePSPrefab[this.CurrentLevel]) as GameObject;
            go.transform.rotation = base.transform.rotation;
            go.transform.parent = base.transform;
            // Placed at a fixed offset below the launcher's origin.
            go.transform.localPosition = new Vector3(0.05f, -1.6f, 0f);
        }

        this.flamePSStarted = true;
    }

    protected void stopEmitters()
    {
        this.flamePSStarted = false;
    }

    protected void CockLoader()
    {
        this.StartCoroutine(this.CockLoaderHelper());
    }

    protected IEnumerator CockLoaderHelper()
    {
        if (this.loader != null)
        {
            yield return new WaitForSeconds(0.3f);
            // Example: with a reload time of 1 s, this waits 0.3 s, moves out over 0.2 s, then
            // back over 0.2 s.
            GHUtility.MoveTo(this.loader, this.loader.transform.localPosition + this.cockToPosition, AMMO_RELOAD_TIME[this.CurrentLevel] / 5f);
            yield return new WaitForSeconds(AMMO_RELOAD_TIME[this.CurrentLevel] / 5f);
            GHUtility.MoveTo(this.loader, this.loader.transform.localPosition - this.cockToPosition, AMMO_RELOAD_TIME[this.CurrentLevel] / 5f);
            yield return new WaitForSeconds(AMMO_RELOAD_TIME[this.CurrentLevel] / 5f);
        }
        else
        {
            yield return new WaitForSeconds(AMMO_RELOAD_TIME[this.CurrentLevel]);
        }
    }
}
