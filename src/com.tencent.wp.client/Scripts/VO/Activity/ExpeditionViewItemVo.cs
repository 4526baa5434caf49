/// <summary>
/// One page of stages: PagNum slots, null where the page has no stage.
/// </summary>
public class ExpeditionViewItemVo
{
    public ExpeditionCustomsItemVo[] Datas = new ExpeditionCustomsItemVo[ExpeditionView.PagNum];
}
