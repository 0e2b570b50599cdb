// Stand-in for the VectorDraw CAD component: the render mode (VectorDraw.Render).
namespace VectorDraw.Render
{
    public class vdRender
    {
        public enum Mode { Wire2d, Wire3d, Hide, Shade, Render }
    }
}
