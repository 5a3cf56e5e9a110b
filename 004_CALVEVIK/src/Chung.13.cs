namespace CALVEVIK
{
    public partial class Chung
    {
    }
}
