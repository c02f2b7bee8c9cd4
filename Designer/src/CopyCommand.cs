namespace Designer
{
}
