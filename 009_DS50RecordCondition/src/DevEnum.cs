namespace DS50RecordCondition
{
}
