namespace OBDETIA.Contracts
{
}
