// Stand-in for EZ GUI's UIButton (plug-in not available here).

public class UIButton : AutoSpriteControlBase
{
}
