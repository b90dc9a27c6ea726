"""Synthetic column values for the testbed (FakerValueRunner): fill(demands_json).

Each demand is {id, seed, provider, count, args?, table?, unique?, keyed?}; one dict
{id: [values]} is yielded per run of consecutive demands of the same table.
"""
import json

from faker import Faker

_DEPARTMENTS = ["Sales", "Marketing", "Finance", "Engineering", "Support", "Operations",
                "Legal", "Human Resources", "Purchasing", "Research"]


def _value(fake, provider, args):
    if provider == "department":
        return fake.random_element(_DEPARTMENTS)
    if provider == "free_text":
        return fake.sentence()
    if provider == "address":
        return fake.address().replace("\n", ", ")
    return str(getattr(fake, provider)(*args))


def _column(demand):
    fake = Faker()
    fake.seed_instance(demand["seed"])
    args = demand.get("args") or []
    values, seen = [], set()
    for _ in range(demand["count"]):
        value = _value(fake, demand["provider"], args)
        # Unique columns retry a few times, then number the value to keep it distinct.
        tries = 0
        while demand.get("unique") and value in seen and tries < 20:
            value, tries = _value(fake, demand["provider"], args), tries + 1
        if demand.get("unique") and value in seen:
            value = "%s%d" % (value, len(values))
        seen.add(value)
        values.append(value)
    return values


def fill(demands_json):
    group, table = {}, None
    for demand in json.loads(demands_json):
        if group and demand.get("table") != table:
            yield group
            group = {}
        table = demand.get("table")
        group[demand["id"]] = _column(demand)
    if group:
        yield group
