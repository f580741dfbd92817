// Stand-in for 2D Toolkit's tk2dSprite (plug-in not available here; nothing is drawn).

public class tk2dSprite : tk2dBaseSprite
{
}
